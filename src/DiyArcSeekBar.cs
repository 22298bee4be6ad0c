/*
 * Wraps a native arc-shaped seek bar in the shared View type so shared code can configure it and
 * react to it. The native control is stored in the base uiView field and read back through a typed
 * property. Every property setter forwards its value straight to that control, after unpacking
 * ARGB-packed uint colors into UIColor. Touch and progress callbacks flow the other way: the
 * native control calls a nested listener, which raises this wrapper's public event fields.
 */
using CoreGraphics;
using Shared.IO;
using Shared.IOS.TBL;
using System;
using UIKit;
using Xamarin.Essentials;

namespace Shared
{
    public class DiyArcSeekBar : View
    {
        /// <summary>
        /// Raised only by the nested listener. The start event always carries true, and the other
        /// two carry the progress value reported by the native control.
        /// </summary>
        public EventHandler<int> OnProgressChangedEvent;
        public EventHandler<bool> OnStartTrackingTouchEvent;
        public EventHandler<int> OnStopTrackingTouchEvent;
        private OnProgressChangeListener mOnProgressChangeListener;
        /// <summary>
        /// The native view is kept only in the base uiView field, so any other type assigned there
        /// makes the getter return null.
        /// </summary>
        private RENVETODiyArcSeekbar mRENVETODiyArcSeekBar
        {
            set
            {
                uiView = value;
            }
            get
            {
                return uiView as RENVETODiyArcSeekbar;
            }
        }
        public DiyArcSeekBar()
        {
            // The listener is attached before any frame or value is set, so callbacks are wired
            // for the whole life of the native control.
            mRENVETODiyArcSeekBar = new RENVETODiyArcSeekbar
            {
                MProgressChangedDelegate = new OnProgressChangeListener(this)
            };
        }

        void RefreshFrame()
        {
            // Builds the native frame from all four current values, so each single change re-sends
            // the whole rectangle.
            mRENVETODiyArcSeekBar.InitWithFrameSeekBar(new CGRect(X, Y, Width, Height));
        }

        public override int Width
        {
            get => base.Width;
            set
            {
                base.Width = value;
                // The base value is stored first so that RefreshFrame reads the new width. The
                // same order holds in the Height, X and Y setters.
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

        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue
        {
            set
            {
                // The native call takes both bounds, so the other bound is taken from its stored
                // field. For example, setting MaxValue to 50 with nothing else set sends (0, 50).
                maxValue = value;
                mRENVETODiyArcSeekBar.SetMinAndMaxValue(minValue, maxValue);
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
                mRENVETODiyArcSeekBar.SetMinAndMaxValue(minValue, maxValue);
            }
        }

        /// <summary>
        /// 进度
        /// </summary>
        public int Progress
        {
            // Reads the native control's current value, so it reflects drags as well as values set
            // here.
            get => (int)mRENVETODiyArcSeekBar.MProgressCurrentValue;
            set => mRENVETODiyArcSeekBar.SetProgress(value);
        }

        /// <summary>
        ///  波浪带默认风格下，圆弧的宽度，设置竖直、水平两个方向上圆弧空缺处的圆弧宽度
        /// </summary>
        public int ArcWidthWithDefaultStyle
        {
            set => mRENVETODiyArcSeekBar.MArcWidth = value;
        }

        /// <summary>
        /// 圆弧的颜色，设置圆圈背景横条的颜色
        /// </summary>
        public uint ArcColor
        {
            set
            {
                // The uint is read as 0xAARRGGBB. For 0xFF336699 this gives R 0x33 (51), G 0x66
                // (102), B 0x99 (153) and A 0xFF (255).
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETODiyArcSeekBar.MArcBackBarColor = UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA);
            }
        }

        private string thumbImagePath;

        /// <summary>
        /// 进度条颜色
        /// </summary>
        public uint ProgressBarColor
        {
            set
            {
                // Uses the same 0xAARRGGBB layout as ArcColor.
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETODiyArcSeekBar.SetProgressBarColor(UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA));
            }
        }

        public int ArcWidth
        {
            set => mRENVETODiyArcSeekBar.SetArcWidth(value);
        }

        public bool IsClickable
        {
            set => mRENVETODiyArcSeekBar.IsClickable = value;
        }

        public void SetProgressBarColors(uint startColor, uint endColor)
        {
            // Both ends of the gradient are unpacked with the same 0xAARRGGBB layout, and the
            // start color is unpacked first.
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

            mRENVETODiyArcSeekBar.SetProgressBarColors(startColor1, endColor1);
        }

        /// <summary>
        /// 进度条两头的弧度
        /// </summary>
        public int OpenAngle
        {
            set
            {
                mRENVETODiyArcSeekBar.SetOpenAngle(value);
                // Asks the native view to redraw, so the new angle takes effect at once.
                mRENVETODiyArcSeekBar.SetNeedsDisplay();

            }
        }

        public int SeekBarPadding
        {
            set => mRENVETODiyArcSeekBar.SetSeekBarPadding(value);
        }

        public int ThumbImageHeight
        {
            set => mRENVETODiyArcSeekBar.SetThumbImgBtnWidth(value);
        }
        public string ThumbImagePath
        {
            get => thumbImagePath;
            set
            {
                // The path is stored before the load, so the getter returns the new path even when
                // no image is found.
                thumbImagePath = value;
                var image = UIImage.FromFile(FileUtils.GetImageFilePath(thumbImagePath));
                if (image == null)
                {
                    // If the file does not load, the native thumb keeps its previous image.
                    return;
                }
                mRENVETODiyArcSeekBar.SetThumbImgBtnImg(image);
            }
        }

        public bool IsOffline
        {
            set => mRENVETODiyArcSeekBar.SetOffline(value);
        }

        public uint OfflineProgressBarColor
        {
            set
            {
                byte ColorByteR = (byte)(value / 256 / 256 % 256);
                byte ColorByteG = (byte)((value / 256) % 256);
                byte ColorByteB = (byte)(value % 256);
                byte ColorByteA = (byte)(value / 256 / 256 / 256 % 256);
                mRENVETODiyArcSeekBar.SetOfflineProgressBarColor(UIColor.FromRGBA(ColorByteR, ColorByteG, ColorByteB, ColorByteA));
            }
        }

        public bool IsThumbImgBtnShow
        {
            set => mRENVETODiyArcSeekBar.SetThumbImgBtnShow(value);
        }

        /// <summary>
        /// Default bounds of 0 to 100. These are sent to the native control only when MinValue or
        /// MaxValue is set.
        /// </summary>
        private int minValue = 0;
        private int maxValue = 100;

        /// <summary>
        /// Adapts the native delegate callbacks to the owning wrapper's event fields, passing
        /// itself as the sender.
        /// </summary>
        public class OnProgressChangeListener : RENVETOSeekBarProgressChangedDelegate
        {
            /// <summary>
            /// The [Weak] attribute keeps this a weak reference, so the native delegate does not
            /// keep the wrapper alive.
            /// </summary>
            [Weak]
            private DiyArcSeekBar _DiyArcSeekBar;
            public OnProgressChangeListener(DiyArcSeekBar view)
            {
                _DiyArcSeekBar = view;
            }

            public override void OnProgressChanged(int mProgress)
            {
                _DiyArcSeekBar.OnProgressChangedEvent?.Invoke(this, mProgress);
            }

            public override void OnStartTrackingTouch()
            {
                _DiyArcSeekBar.OnStartTrackingTouchEvent?.Invoke(this, true);
            }

            public override void OnStopTrackingTouch(int mProgress)
            {
                // Stopping a touch raises only the stop event, unlike the wave seek bar, which
                // also raises its progress event here.
                _DiyArcSeekBar.OnStopTrackingTouchEvent?.Invoke(this, mProgress);
            }
        }
    }
}
