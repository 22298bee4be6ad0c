/*
 * Wraps a native roll-curtain seek bar as a shared View. The constructor creates the native bar,
 * stores it as uiView and installs a listener that relays progress and touch callbacks to the
 * public event handlers. Position and size setters resend the whole frame. The other setters pass
 * range, progress, unit text, curtain padding, text colour and flags straight to the native bar.
 */
using System;
using CoreGraphics;
using Shared.IOS.TBL;
using UIKit;

namespace Shared
{
    public class CurtainRollSeekBar : View
    {
        /// <summary>
        /// Casts uiView back to the native roll-curtain bar; the cast yields null if uiView has
        /// been replaced by another view type.
        /// </summary>
        private RENVETORollCurtainSeekBar mRENVETORollCurtainSeekBar
        {
            get { return uiView as RENVETORollCurtainSeekBar; }
            set { uiView = value; }
        }
        /// <summary>
        /// Handlers receive the nested listener as sender; the stop event carries the progress at
        /// release.
        /// </summary>
        public EventHandler<int> OnProgressChangedEvent;
        public EventHandler<bool> OnStartTrackingTouchEvent;
        public EventHandler<int> OnStopTrackingTouchEvent;
        private OnProgressChangeListener mOnProgressChangeListener;

        public CurtainRollSeekBar()
        {
            mRENVETORollCurtainSeekBar = new RENVETORollCurtainSeekBar
            {
                MProgressChangedDelegate = new OnProgressChangeListener(this)
            };
        }
        private void RefreshFrame()
        {
            // Called after every X, Y, Width or Height change with all four current values, so
            // setting a full frame re-initialises the native bar four times.
            mRENVETORollCurtainSeekBar.InitWithFrameSeekBar(new CGRect(X, Y, Width, Height));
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
        public string ProgressBarUnitSring { set { mRENVETORollCurtainSeekBar.SetProgressBarUnitSring(value); } }
        private int minValue = 0;
        private int maxValue = 100;
        /// <summary>
        /// The native setter needs both bounds, so each side is cached; MinValue = 10 set after
        /// MaxValue = 50 sends (10, 50), while set first it sends (10, 100).
        /// </summary>
        public int MaxValue { set { maxValue = value; mRENVETORollCurtainSeekBar.SetMinAndMaxValue(minValue, maxValue); } }
        public int MinValue { set { minValue = value; mRENVETORollCurtainSeekBar.SetMinAndMaxValue(minValue, maxValue); } }
        /// <summary>
        /// The getter reads the native bar's MProgress, so it includes user drags.
        /// </summary>
        public int Progress { get { return mRENVETORollCurtainSeekBar.MProgress; } set { mRENVETORollCurtainSeekBar.SetProgress(value); } }
        /// <summary>
        /// 设置窗帘座左右边距
        /// </summary>
        public int CurtainPaddingLeftRight
        {
            set { mRENVETORollCurtainSeekBar.SetCurtainPadding(value); }
        }
        /// <summary>
        /// 设置窗帘座顶部上下边距
        /// </summary>
        public int CurtainPaddingTop
        {
            set { mRENVETORollCurtainSeekBar.SetCurtainPaddingTop(value); }
        }
        public bool IsOffline
        {
            set { mRENVETORollCurtainSeekBar.SetOffline(value); }
        }
        /// <summary>
        /// 进度文字颜色
        /// </summary>
        public uint ProgressTextColor
        {
            set
            {
                // Splits an ARGB word: 0x80FF0000 gives A = 0x80, R = 0xFF, G = 0 and B = 0, a
                // half-transparent red; a value without the top byte is fully transparent.
                byte itemR = (byte)((value / (256 * 256)) % 256);
                byte itemG = (byte)((value / 256) % 256);
                byte itemB = (byte)(value % 256);
                byte itemA = (byte)((value / (256 * 256 * 256)) % 256);
                mRENVETORollCurtainSeekBar.MProgressTextColor = UIColor.FromRGBA(itemR, itemG, itemB, itemA);
            }
        }
        /// <summary>
        /// 进度文字大小
        /// </summary>
        public int ProgressTextSize { set { mRENVETORollCurtainSeekBar.MProgressTextSize = value; } }
        public bool IsClickable { set { mRENVETORollCurtainSeekBar.IsClickable = value; } }
        public bool IsProgressTextShow { set { mRENVETORollCurtainSeekBar.IsProgressTextShow = value; } }

        public class OnProgressChangeListener : RENVETOSeekBarProgressChangedDelegate
        {
            /// <summary>
            /// Weak, so the delegate held by the native bar does not keep this wrapper alive.
            /// </summary>
            [Weak]
            private CurtainRollSeekBar _CurtainRollSeekBar;

            public OnProgressChangeListener(CurtainRollSeekBar view)
            {
                _CurtainRollSeekBar = view;
            }

            public override void OnProgressChanged(int mProgress)
            {
                _CurtainRollSeekBar.OnProgressChangedEvent?.Invoke(this, mProgress);
            }

            public override void OnStartTrackingTouch()
            {
                // The bool is always true; it only signals that tracking began.
                _CurtainRollSeekBar.OnStartTrackingTouchEvent?.Invoke(this, true);
            }

            public override void OnStopTrackingTouch(int mProgress)
            {
                _CurtainRollSeekBar.OnStopTrackingTouchEvent?.Invoke(this, mProgress);
            }
        }
    }
}
