// Stand-in for the native slider controls of Shared.IOS.TBL, so that the library runs off the
// device. None of it is the native library: nothing is drawn, every setting is kept readable, and
// the user's drag is played by calling the control's MProgressChangedDelegate.
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Shared.IOS.TBL
{
    /// <summary>
    /// The callbacks a native slider makes while the user drags it.
    /// </summary>
    public class RENVETOSeekBarProgressChangedDelegate : NSObject
    {
        public virtual void OnProgressChanged(int mProgress)
        {
        }

        public virtual void OnStartTrackingTouch()
        {
        }

        public virtual void OnStopTrackingTouch(int mProgress)
        {
        }
    }

    /// <summary>
    /// What every native slider has: a range, a progress kept within it, and its callbacks.
    /// </summary>
    public class RENVETOSeekBar : UIView
    {
        protected int progress;

        public RENVETOSeekBarProgressChangedDelegate MProgressChangedDelegate { get; set; }
        public int MinValue { get; private set; }
        public int MaxValue { get; private set; } = 100;
        public bool IsClickable { get; set; }
        public bool IsOffline { get; private set; }

        public void SetMinAndMaxValue(int minValue, int maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// Keeps the progress, clamped into the range.
        /// </summary>
        public void SetProgress(int value)
        {
            progress = Math.Max(MinValue, Math.Min(MaxValue, value));
        }

        public void SetOffline(bool offline) => IsOffline = offline;
    }

    /// <summary>
    /// A native slider that shows its progress as text with a unit.
    /// </summary>
    public class RENVETOTextSeekBar : RENVETOSeekBar
    {
        public int MProgress => progress;
        public string ProgressBarUnitSring { get; private set; }
        public UIColor MProgressTextColor { get; set; }
        public int MProgressTextSize { get; set; }
        public bool IsProgressTextShow { get; set; }

        public void SetProgressBarUnitSring(string unit) => ProgressBarUnitSring = unit;
    }

    public class RENVETOArcScaleSeekBar : RENVETOTextSeekBar
    {
        public UIColor ProgressBarStartColor { get; private set; }
        public UIColor ProgressBarEndColor { get; private set; }

        public void InitWithFrameSeekBar(CGRect frame) => Frame = frame;

        public void SetProgressBarColors(UIColor startColor, UIColor endColor)
        {
            ProgressBarStartColor = startColor;
            ProgressBarEndColor = endColor;
        }
    }

    public class RENVETORollCurtainSeekBar : RENVETOTextSeekBar
    {
        public int CurtainPadding { get; private set; }
        public int CurtainPaddingTop { get; private set; }

        public void InitWithFrameSeekBar(CGRect frame) => Frame = frame;

        public void SetCurtainPadding(int padding) => CurtainPadding = padding;

        public void SetCurtainPaddingTop(int padding) => CurtainPaddingTop = padding;
    }

    /// <summary>
    /// The other curtain slider; its members are those of the roll curtain slider.
    /// </summary>
    public class HDLOACCurtainSeekBar : RENVETORollCurtainSeekBar
    {
    }

    public class RENVETODiyArcSeekbar : RENVETOSeekBar
    {
        public nfloat MProgressCurrentValue => progress;
        public nfloat MArcWidth { get; set; }
        public UIColor MArcBackBarColor { get; set; }
        public UIColor ProgressBarColor { get; private set; }
        public UIColor ProgressBarStartColor { get; private set; }
        public UIColor ProgressBarEndColor { get; private set; }
        public UIColor OfflineProgressBarColor { get; private set; }
        public int ArcWidth { get; private set; }
        public int OpenAngle { get; private set; }
        public int SeekBarPadding { get; private set; }
        public int ThumbImgBtnWidth { get; private set; }
        public UIImage ThumbImgBtnImg { get; private set; }
        public bool ThumbImgBtnShow { get; private set; }

        public void InitWithFrameSeekBar(CGRect frame) => Frame = frame;

        public void SetProgressBarColor(UIColor color) => ProgressBarColor = color;

        public void SetProgressBarColors(UIColor startColor, UIColor endColor)
        {
            ProgressBarStartColor = startColor;
            ProgressBarEndColor = endColor;
        }

        public void SetOfflineProgressBarColor(UIColor color) => OfflineProgressBarColor = color;

        public void SetArcWidth(int width) => ArcWidth = width;

        public void SetOpenAngle(int angle) => OpenAngle = angle;

        public void SetSeekBarPadding(int padding) => SeekBarPadding = padding;

        public void SetThumbImgBtnWidth(int width) => ThumbImgBtnWidth = width;

        public void SetThumbImgBtnImg(UIImage image) => ThumbImgBtnImg = image;

        public void SetThumbImgBtnShow(bool show) => ThumbImgBtnShow = show;
    }

    public class RENVETOOnWaveSeekbar : RENVETOTextSeekBar
    {
        public UIColor ProgressBarStartColor { get; private set; }
        public UIColor ProgressBarEndColor { get; private set; }
        public UIColor OfflineProgressBarColor { get; private set; }
        public nfloat MCornerRadius { get; set; }
        public bool ThumbBtnShow { get; private set; }
        public nfloat ThumbBtnHeight { get; set; }
        public UIColor ThumbBtnColor { get; set; }
        public UIColor MWaveBackgroundColor { get; set; }

        /// <summary>
        /// The height of the wave's top edge in the frame: Height at the minimum, 0 at the maximum.
        /// </summary>
        public nfloat ProgressY => Frame.Height * (MaxValue - progress) / (MaxValue - MinValue);

        public void InitWithFrameWaveSeekBar(CGRect frame) => Frame = frame;

        public void SetProgressBarColors(UIColor startColor, UIColor endColor)
        {
            ProgressBarStartColor = startColor;
            ProgressBarEndColor = endColor;
        }

        public void SetOfflineProgressBarColor(UIColor color) => OfflineProgressBarColor = color;

        public void SetThumbBtnShow(bool show) => ThumbBtnShow = show;
    }
}
