/*
 * Wraps a native arc-shaped seek bar in the shared View model. The constructor creates the native
 * bar, stores it as uiView and attaches a listener that turns the bar's callbacks into the three
 * public event handlers. The frame setters store each value in the base View and then push the
 * combined rectangle to the native bar. The other setters pass range, progress, unit, colours and
 * display flags straight through, unpacking ARGB integers into UIColor where needed.
 */
using CoreGraphics;
using Foundation;
using Shared.IOS.TBL;
using System;
using UIKit;

namespace Shared
{
    public class ArcScaleSeekBar : View
    {

        /// <summary>
        /// Typed view of uiView that every member below relies on; the cast yields null if uiView
        /// holds anything other than the native arc bar.
        /// </summary>
        private RENVETOArcScaleSeekBar mRENVETOArcScaleSeekBar
        {
            get { return uiView as RENVETOArcScaleSeekBar; }
            set { uiView = value; }
        }
        /// <summary>
        /// Subscribers receive the nested listener, not this ArcScaleSeekBar, as sender;
        /// OnStartTrackingTouchEvent always carries true.
        /// </summary>
        public EventHandler<int> OnProgressChangedEvent;
        public EventHandler<bool> OnStartTrackingTouchEvent;
        public EventHandler<int> OnStopTrackingTouchEvent;
        private OnProgressChangeListener mOnProgressChangeListener;

        public ArcScaleSeekBar()
        {
            // The listener is attached at creation because the native bar reports progress and
            // touches only through MProgressChangedDelegate.
            mRENVETOArcScaleSeekBar = new RENVETOArcScaleSeekBar
            {
                MProgressChangedDelegate = new OnProgressChangeListener(this)
            };
        }
        private void RefreshFrame()
        {
            // Rebuilds the native frame from all four current values, so each single setter
            // re-initialises it; setting X, Y, Width and Height in turn does this four times, and
            // only the last call sees the complete rectangle.
            mRENVETOArcScaleSeekBar.InitWithFrameSeekBar(new CGRect(X, Y, Width, Height));
        }

        public override int Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;
                RefreshFrame();
            }
        }
        public override int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                RefreshFrame();
            }
        }
        public override int X
        {
            get { return base.X; }
            set
            {
                base.X = value;
                RefreshFrame();
            }
        }
        public override int Y
        {
            get { return base.Y; }
            set
            {
                base.Y = value;
                RefreshFrame();
            }
        }
        /// <summary>
        /// 设置单位
        /// </summary>
        public string ProgressBarUnitSring { set { mRENVETOArcScaleSeekBar.SetProgressBarUnitSring(value); } }
        private int minValue = 0;
        private int maxValue = 100;
        /// <summary>
        /// Both bounds are cached because the native call takes them as a pair; setting only
        /// MaxValue = 30 sends SetMinAndMaxValue(0, 30) with the default minimum.
        /// </summary>
        public int MaxValue { set { maxValue = value; mRENVETOArcScaleSeekBar.SetMinAndMaxValue(minValue, maxValue); } }
        public int MinValue { set { minValue = value; mRENVETOArcScaleSeekBar.SetMinAndMaxValue(minValue, maxValue); } }
        /// <summary>
        /// Read back from the native bar, so it reflects user drags as well as values set here.
        /// </summary>
        public int Progress { get { return mRENVETOArcScaleSeekBar.MProgress; } set { mRENVETOArcScaleSeekBar.SetProgress(value); } }

        /// <summary>
        /// 进度开始和结束颜色
        /// </summary>
        public void SetProgressBarColors(uint startColor, uint endColor)
        {
            // Unpacks an ARGB word byte by byte: 0xFF336699 gives R = 0x33, G = 0x66, B = 0x99 and
            // A = 0xFF; alpha is the top byte, so 0x336699 alone yields a fully transparent
            // colour.
            byte itemStartR = (byte)((startColor / (256 * 256)) % 256);
            byte itemStartG = (byte)((startColor / 256) % 256);
            byte itemStartB = (byte)(startColor % 256);
            byte itemStartA = (byte)((startColor / (256 * 256 * 256)) % 256);
            UIColor startUIColor = UIColor.FromRGBA(itemStartR, itemStartG, itemStartB, itemStartA);

            byte itemEndR = (byte)((endColor / (256 * 256)) % 256);
            byte itemEndG = (byte)((endColor / 256) % 256);
            byte itemEndB = (byte)(endColor % 256);
            byte itemEndA = (byte)((endColor / (256 * 256 * 256)) % 256);
            UIColor endUIColor = UIColor.FromRGBA(itemEndR, itemEndG, itemEndB, itemEndA);
            mRENVETOArcScaleSeekBar.SetProgressBarColors(startUIColor, endUIColor);
        }

        public bool IsOffline
        {
            set { mRENVETOArcScaleSeekBar.SetOffline(value); }
        }
        /// <summary>
        /// 进度文字颜色
        /// </summary>
        public uint ProgressTextColor
        {
            set
            {
                byte itemR = (byte)((value / (256 * 256)) % 256);
                byte itemG = (byte)((value / 256) % 256);
                byte itemB = (byte)(value % 256);
                byte itemA = (byte)((value / (256 * 256 * 256)) % 256);
                mRENVETOArcScaleSeekBar.MProgressTextColor = UIColor.FromRGBA(itemR, itemG, itemB, itemA);
            }
        }
        /// <summary>
        /// 进度文字大小
        /// </summary>
        public int ProgressTextSize { set { mRENVETOArcScaleSeekBar.MProgressTextSize = value; } }
        public bool IsClickable { set { mRENVETOArcScaleSeekBar.IsClickable = value; } }
        public bool IsProgressTextShow { set { mRENVETOArcScaleSeekBar.IsProgressTextShow = value; } }

        public class OnProgressChangeListener : RENVETOSeekBarProgressChangedDelegate
        {

            /// <summary>
            /// Held weakly so the delegate stored in the native bar does not keep this wrapper
            /// alive through a reference cycle.
            /// </summary>
            [Weak]
            private ArcScaleSeekBar _ArcScaleSeekBar;

            public OnProgressChangeListener(ArcScaleSeekBar view)
            {
                _ArcScaleSeekBar = view;
            }

            public override void OnProgressChanged(int mProgress)
            {
                 // Raised synchronously inside the native callback; a null handler is skipped.
                 _ArcScaleSeekBar.OnProgressChangedEvent?.Invoke(this, mProgress);
            }

            public override void OnStartTrackingTouch()
            {
                 _ArcScaleSeekBar.OnStartTrackingTouchEvent?.Invoke(this, true);
            }

            public override void OnStopTrackingTouch(int mProgress)
            {
                _ArcScaleSeekBar.OnStopTrackingTouchEvent?.Invoke(this, mProgress);
            }
        }
    }
}
