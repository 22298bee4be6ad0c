/*
 * Exposes a native HDLOACCurtainSeekBar through the shared View API. Construction creates the bar,
 * keeps it in uiView and hooks up a listener whose callbacks raise the three public event
 * handlers. Frame setters store the value in the base View and then re-initialise the native bar
 * with the full rectangle. Range, progress, unit, curtain padding, text and flag setters go
 * straight to the native bar, with colours first unpacked from ARGB integers.
 */
using System;
using UIKit;
using Foundation;
using CoreGraphics;
using Shared.IOS.TBL;

namespace Shared
{
    public class CurtainSeekBar : View
    {
        /// <summary>
        /// Every member below dereferences this cast; if uiView ever holds another type, it yields
        /// null.
        /// </summary>
        private HDLOACCurtainSeekBar mHDLOACCurtainSeekBar
        {
            get { return uiView as HDLOACCurtainSeekBar; }
            set { uiView = value; }
        }
        /// <summary>
        /// The sender passed to these handlers is the nested listener, not the seek bar.
        /// </summary>
        public EventHandler<int> OnProgressChangedEvent;
        public EventHandler<bool> OnStartTrackingTouchEvent;
        public EventHandler<int> OnStopTrackingTouchEvent;
        private OnProgressChangeListener mOnProgressChangeListener;

        public CurtainSeekBar()
        {
            // The native bar gets its delegate at creation, so callbacks work from the first
            // touch.
            mHDLOACCurtainSeekBar = new HDLOACCurtainSeekBar
            {
                MProgressChangedDelegate = new OnProgressChangeListener(this)
            };
        }

        private void RefreshFrame()
        {
            // Uses the base X, Y, Width and Height together; a setter called before the others are
            // set sends whatever they held at that moment.
            mHDLOACCurtainSeekBar.InitWithFrameSeekBar(new CGRect(X, Y, Width, Height));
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
        public string ProgressBarUnitSring { set { mHDLOACCurtainSeekBar.SetProgressBarUnitSring(value); } }
        private int minValue = 0;
        private int maxValue = 100;
        /// <summary>
        /// minValue and maxValue persist between calls because SetMinAndMaxValue always takes the
        /// pair; they default to 0 and 100.
        /// </summary>
        public int MaxValue { set { maxValue = value; mHDLOACCurtainSeekBar.SetMinAndMaxValue(minValue, maxValue); } }
        public int MinValue { set { minValue = value; mHDLOACCurtainSeekBar.SetMinAndMaxValue(minValue, maxValue); } }
        /// <summary>
        /// Reads and writes pass straight through to the native bar, which holds the only copy of
        /// the progress.
        /// </summary>
        public int Progress { get { return mHDLOACCurtainSeekBar.MProgress; } set { mHDLOACCurtainSeekBar.SetProgress(value); } }
        /// <summary>
        /// 设置窗帘座左右边距
        /// </summary>
        public int CurtainPaddingLeftRight
        {
            set { mHDLOACCurtainSeekBar.SetCurtainPadding(value); }
        }
        /// <summary>
        /// 设置窗帘座顶部上下边距
        /// </summary>
        public int CurtainPaddingTop
        {
            set { mHDLOACCurtainSeekBar.SetCurtainPaddingTop(value); }
        }
        public bool IsOffline
        {
            set { mHDLOACCurtainSeekBar.SetOffline(value); }
        }
        /// <summary>
        /// 进度文字颜色
        /// </summary>
        public uint ProgressTextColor
        {
            set
            {
                // Decodes ARGB: 0xFF00FF00 gives A = 255, R = 0, G = 255 and B = 0; any value
                // below 0x01000000 has alpha 0, so the text is drawn invisible.
                byte itemR = (byte)((value / (256 * 256)) % 256);
                byte itemG = (byte)((value / 256) % 256);
                byte itemB = (byte)(value % 256);
                byte itemA = (byte)((value / (256 * 256 * 256)) % 256);
                mHDLOACCurtainSeekBar.MProgressTextColor = UIColor.FromRGBA(itemR, itemG, itemB, itemA);
            }
        }
        /// <summary>
        /// 进度文字大小
        /// </summary>
        public int ProgressTextSize { set { mHDLOACCurtainSeekBar.MProgressTextSize = value; } }
        public bool IsClickable { set { mHDLOACCurtainSeekBar.IsClickable = value; } }
        public bool IsProgressTextShow { set { mHDLOACCurtainSeekBar.IsProgressTextShow = value; } }

        public class OnProgressChangeListener : RENVETOSeekBarProgressChangedDelegate
        {
            /// <summary>
            /// A weak field, so the listener owned by the native bar does not form a cycle back to
            /// this wrapper.
            /// </summary>
            [Weak]
            private CurtainSeekBar _CurtainSeekBar;

            public OnProgressChangeListener(CurtainSeekBar view)
            {
                _CurtainSeekBar = view;
            }

            public override void OnProgressChanged(int mProgress)
            {
                _CurtainSeekBar.OnProgressChangedEvent?.Invoke(this, mProgress);
            }

            public override void OnStartTrackingTouch()
            {
                _CurtainSeekBar.OnStartTrackingTouchEvent?.Invoke(this, true);
            }

            public override void OnStopTrackingTouch(int mProgress)
            {
                // Passes the progress at the moment of release, which callers can treat as the
                // committed value.
                _CurtainSeekBar.OnStopTrackingTouchEvent?.Invoke(this, mProgress);
            }
        }
    }
}
