/*
 * Wraps a native wave-style seek bar in the shared BaseSeekBar type. The native control is kept in
 * the base uiView field. Setters forward values to it and unpack ARGB-packed uint colors into
 * UIColor. Some setters, such as gradient colors and the progress text toggle, also ask the native
 * view to redraw. A nested listener turns native touch and progress callbacks into this wrapper's
 * public event fields.
 */
using Shared.IOS.TBL;
using System;
using UIKit;
using CoreGraphics;

namespace Shared
{
    public class WaveSeekBarOn : BaseSeekBar
    {
        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue
        {
            set
            {
                // The native call needs both bounds, so the other one comes from its field.
                // Setting MinValue to 10 with nothing else set sends (10, 100).
                maxValue = value;
                mRENVETOOnWaveSeekbar.SetMinAndMaxValue(minValue, maxValue);
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public int MinValue
        {
            set
            {
                minValue = value;
                mRENVETOOnWaveSeekbar.SetMinAndMaxValue(minValue, maxValue);
            }
        }

        /// <summary>
        /// 进度
        /// </summary>
        public int Progress
        {
            // Read from the native control, so it includes changes made by dragging.
            get => mRENVETOOnWaveSeekbar.MProgress;
            set => mRENVETOOnWaveSeekbar.SetProgress(value);
        }

        public void SetProgressBarColors(uint startColor, uint endColor)
        {
            // The colors are read as 0xAARRGGBB. For 0x80FF0000 this gives R 255, G 0, B 0 and A
            // 128 (half transparent red).
            byte ColorByteR = (byte)(startColor / 256 / 256 % 256);
            byte ColorByteG = (byte)((startColor / 256) % 256);
            byte ColorByteB = (byte)(startColor % 256);
            byte ColorByteA = (byte)(startColor / 256 / 256 / 256 % 256);
            var startColor1 = UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA);

            byte ColorByteR2 = (byte)(endColor / 256 / 256 % 256);
            byte ColorByteG2 = (byte)((endColor / 256) % 256);
            byte ColorByteB2 = (byte)(endColor % 256);
            byte ColorByteA2 = (byte)(endColor / 256 / 256 / 256 % 256);
            var endColor1 = UIColor.FromRGBA(ColorByteR2, ColorByteG2, ColorByteB2, ColorByteA2);
            mRENVETOOnWaveSeekbar.SetProgressBarColors(startColor1, endColor1);
            // Forces a redraw so the new gradient shows without waiting for another change.
            mRENVETOOnWaveSeekbar.SetNeedsDisplay();
        }

        /// <summary>
        /// WaveSeekBar进度圆角
        /// </summary>
        public int CornerRadius
        {
            set => mRENVETOOnWaveSeekbar.MCornerRadius = value;
        }

        public uint ProgressTextColor
        {
            set
            {
                // Same 0xAARRGGBB unpacking as the gradient colors.
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETOOnWaveSeekbar.MProgressTextColor = UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA);
            }
        }

        /// <summary>
        /// 进度数字大小
        /// </summary>
        public int ProgressTextSize
        {
            set => mRENVETOOnWaveSeekbar.MProgressTextSize = value;
        }

        /// <summary>
        /// 是否可点击
        /// </summary>
        public bool IsClickable
        {
            set => mRENVETOOnWaveSeekbar.IsClickable = value;
        }

        /// <summary>
        /// 是否显示进度数字
        /// </summary>
        public bool IsProgressTextShow
        {
            set
            {
                mRENVETOOnWaveSeekbar.IsProgressTextShow = value;
                // A redraw is requested because turning the text on or off changes what is
                // painted.
                mRENVETOOnWaveSeekbar.SetNeedsDisplay();
            }
        }

       public int NowProgressY
        {
            // The native value is cast to int for shared code.
            get => (int)mRENVETOOnWaveSeekbar.ProgressY;
        }

        public string ProgressBarUnitSring
        {
            set => mRENVETOOnWaveSeekbar.SetProgressBarUnitSring(value);
        }
        public bool IsOffline
        {
            set => mRENVETOOnWaveSeekbar.SetOffline(value);
        }

        public uint OfflineProgressBarColor
        {
            set
            {
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETOOnWaveSeekbar.SetOfflineProgressBarColor(UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA));
            }
        }

        public bool IsThumbBtnShow
        {
            set => mRENVETOOnWaveSeekbar.SetThumbBtnShow(value);
        }
        public int ThumbBtnHeight
        {
            set => mRENVETOOnWaveSeekbar.ThumbBtnHeight = value;
        }

        public uint ThumbBtnColor
        {
            set
            {
                // The thumb color uses the same 0xAARRGGBB layout.
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETOOnWaveSeekbar.ThumbBtnColor = UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA);
            }
        }

        public uint WaveBackgroundColor
        {
            set
            {
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETOOnWaveSeekbar.MWaveBackgroundColor = UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA);
            }
        }

        /// <summary>
        /// Default bounds of 0 to 100. They reach the native control only when one of the bound
        /// setters runs.
        /// </summary>
        private int minValue = 0;
        private int maxValue = 100;

        /// <summary>
        /// Raised by the nested listener. OnProgressChangedEvent also fires when a touch ends, just
        /// before OnStopTrackingTouchEvent.
        /// </summary>
        public EventHandler<int> OnProgressChangedEvent;
        public EventHandler<bool> OnStartTrackingTouchEvent;
        public EventHandler<int> OnStopTrackingTouchEvent;

        private OnProgressChangeListener mOnProgressChangeListener;
        /// <summary>
        /// The typed view lives only in the base uiView field. The getter returns null if that
        /// field holds some other type.
        /// </summary>
        private RENVETOOnWaveSeekbar mRENVETOOnWaveSeekbar
        {
            set
            {
                uiView = value;
            }
            get => uiView as RENVETOOnWaveSeekbar;
        }
        public WaveSeekBarOn()
        {
            // The delegate is set at creation, so callbacks reach the events before any other
            // property is configured.
            mRENVETOOnWaveSeekbar = new RENVETOOnWaveSeekbar
            {
                MProgressChangedDelegate = new OnProgressChangeListener(this)
            };
        }
        
        void RefreshFrame()
        {
            // Sends the full rectangle from the current X, Y, Width and Height on each single
            // change.
            mRENVETOOnWaveSeekbar.InitWithFrameWaveSeekBar(new CGRect(X, Y, Width, Height));
        }

        public override int Width
        {
            get => base.Width;
            set
            {
                // The base is updated first so RefreshFrame sees the new value. Height, X and Y
                // follow the same order.
                base.Width = value;
                RefreshFrame();
            }
        }

        public override int Height
        {
            get => base.Height;
            set
            {
                base.Height = value;
                RefreshFrame();
            }
        }

        public override int X
        {
            get => base.X;
            set
            {
                base.X = value;
                RefreshFrame();
            }
        }
        public override int Y
        {
            get => base.Y;
            set
            {
                base.Y = value;
                RefreshFrame();
            }
        }


        public class OnProgressChangeListener : RENVETOSeekBarProgressChangedDelegate
        {
            /// <summary>
            /// The [Weak] attribute keeps the native delegate from holding the wrapper alive.
            /// </summary>
            [Weak]
            private WaveSeekBarOn _WaveSeekBar;
            public OnProgressChangeListener(WaveSeekBarOn view)
            {
                _WaveSeekBar = view;
            }

            public override void OnProgressChanged(int mProgress)
            {
                _WaveSeekBar.OnProgressChangedEvent?.Invoke(this, mProgress);
            }

            public override void OnStartTrackingTouch()
            {
                _WaveSeekBar.OnStartTrackingTouchEvent?.Invoke(this, true);
            }

            /// <summary>
            /// The final value is reported through the progress event as well as the stop event, in
            /// that order. A handler of both therefore sees the last value twice.
            /// </summary>
            public override void OnStopTrackingTouch(int mProgress)
            {
                _WaveSeekBar.OnProgressChangedEvent?.Invoke(this, mProgress);
                _WaveSeekBar.OnStopTrackingTouchEvent?.Invoke(this, mProgress);
            }
        }
    }
}
