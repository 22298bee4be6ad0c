/*
 * Checks each seek-bar wrapper against its native control. Values set on the wrapper must reach
 * the control's frame, range and styling, and colours given as 0xAARRGGBB must arrive split into
 * channels. A drag played on the control's progress delegate must come back as the wrapper's
 * start, change and stop events. Further tests cover pairing MinValue with MaxValue, clamping
 * Progress and keeping an earlier thumb when a new image file is missing.
 */
using System.Collections.Generic;
using System.IO;
using CoreGraphics;
using Shared;
using Shared.IOS.TBL;
using UIKit;
using Xunit;

public class SeekBarTests
{
    /// <summary>
    /// Records a slider's three events and their senders.
    /// </summary>
    private class EventLog
    {
        public readonly List<string> Events = new List<string>();
        /// <summary>
        /// Kept beside Events so the checks can see which object each handler was called with.
        /// </summary>
        public readonly List<object> Senders = new List<object>();

        public void Start(object sender, bool e) => Add(sender, $"start {e}");
        public void Changed(object sender, int progress) => Add(sender, $"changed {progress}");
        public void Stop(object sender, int progress) => Add(sender, $"stop {progress}");

        private void Add(object sender, string e)
        {
            Senders.Add(sender);
            Events.Add(e);
        }
    }

    /// <summary>
    /// Plays the user's drag of the native control to the progress, then checks its frame, range
    /// and the wrapper's events.
    /// </summary>
    private static void DragAndCheck(RENVETOSeekBar control, EventLog log, params string[] events)
    {
        // The calls follow the order of a real drag: start, one change, then stop.
        control.MProgressChangedDelegate.OnStartTrackingTouch();
        control.MProgressChangedDelegate.OnProgressChanged(40);
        control.MProgressChangedDelegate.OnStopTrackingTouch(40);

        // The frame comes from the wrapper's X, Y, Width and Height, and the range from MinValue
        // and MaxValue.
        Assert.Equal(new CGRect(10, 20, 100, 200), control.Frame);
        Assert.Equal((10, 50), (control.MinValue, control.MaxValue));
        Assert.Equal(events, log.Events);
        // Each handler must receive the progress delegate itself as sender, not the wrapper or the
        // native control.
        Assert.All(log.Senders, sender => Assert.Same(control.MProgressChangedDelegate, sender));
    }

    [Fact]
    public void ArcScaleSeekBarJob()
    {
        var log = new EventLog();
        // 0xFF112233 splits into alpha 0xFF, red 0x11, green 0x22 and blue 0x33. The two bar
        // colours end in 1 and 2, so their blue channels tell them apart.
        var bar = new ArcScaleSeekBar { X = 10, Y = 20, Width = 100, Height = 200, MinValue = 10, MaxValue = 50, Progress = 30, ProgressBarUnitSring = "%", ProgressTextSize = 14, IsOffline = true, IsClickable = true, IsProgressTextShow = true, ProgressTextColor = 0xFF112233 };
        bar.SetProgressBarColors(0xFF000001, 0xFF000002);
        bar.OnStartTrackingTouchEvent = log.Start;
        bar.OnProgressChangedEvent = log.Changed;
        bar.OnStopTrackingTouchEvent = log.Stop;
        // RealView is the native control, and the cast throws if the wrapper built another type.
        var control = (RENVETOArcScaleSeekBar)bar.RealView;

        Assert.Equal(30, bar.Progress);
        Assert.Equal(("%", 14, true, true, true), (control.ProgressBarUnitSring, control.MProgressTextSize, control.IsOffline, control.IsClickable, control.IsProgressTextShow));
        Assert.Equal((0x11, 1, 2), (control.MProgressTextColor.Red, control.ProgressBarStartColor.Blue, control.ProgressBarEndColor.Blue));
        DragAndCheck(control, log, "start True", "changed 40", "stop 40");
    }

    [Fact]
    public void CurtainRollSeekBarJob()
    {
        var log = new EventLog();
        var bar = new CurtainRollSeekBar { X = 10, Y = 20, Width = 100, Height = 200, MinValue = 10, MaxValue = 50, Progress = 30, ProgressBarUnitSring = "%", CurtainPaddingLeftRight = 5, CurtainPaddingTop = 6, IsOffline = true, IsClickable = true, ProgressTextColor = 0xFF112233 };
        bar.OnStartTrackingTouchEvent = log.Start;
        bar.OnProgressChangedEvent = log.Changed;
        bar.OnStopTrackingTouchEvent = log.Stop;
        var control = (RENVETORollCurtainSeekBar)bar.RealView;

        Assert.Equal(30, bar.Progress);
        // CurtainPaddingLeftRight arrives on the control as CurtainPadding.
        Assert.Equal(("%", 5, 6, true, true, 0x11), (control.ProgressBarUnitSring, control.CurtainPadding, control.CurtainPaddingTop, control.IsOffline, control.IsClickable, control.MProgressTextColor.Red));
        DragAndCheck(control, log, "start True", "changed 40", "stop 40");
    }

    [Fact]
    public void CurtainSeekBarJob()
    {
        var log = new EventLog();
        var bar = new CurtainSeekBar { X = 10, Y = 20, Width = 100, Height = 200, MinValue = 10, MaxValue = 50, Progress = 30, CurtainPaddingLeftRight = 5, CurtainPaddingTop = 6, ProgressTextSize = 14, IsProgressTextShow = true };
        bar.OnStartTrackingTouchEvent = log.Start;
        bar.OnProgressChangedEvent = log.Changed;
        bar.OnStopTrackingTouchEvent = log.Stop;
        var control = (HDLOACCurtainSeekBar)bar.RealView;

        Assert.Equal(30, bar.Progress);
        // This bar sets no colours, so only its sizes and flags are compared.
        Assert.Equal((5, 6, 14, true), (control.CurtainPadding, control.CurtainPaddingTop, control.MProgressTextSize, control.IsProgressTextShow));
        DragAndCheck(control, log, "start True", "changed 40", "stop 40");
    }

    [Fact]
    public void DiyArcSeekBarJob()
    {
        var log = new EventLog();
        // Every colour here has a distinct blue channel from 1 to 5, so the byte array shows that
        // each colour landed in its own slot.
        var bar = new DiyArcSeekBar { X = 10, Y = 20, Width = 100, Height = 200, MinValue = 10, MaxValue = 50, Progress = 30, ArcWidthWithDefaultStyle = 8, ArcWidth = 9, OpenAngle = 60, SeekBarPadding = 4, ThumbImageHeight = 24, IsThumbImgBtnShow = true, ArcColor = 0xFF000001, ProgressBarColor = 0xFF000002, OfflineProgressBarColor = 0xFF000003 };
        bar.SetProgressBarColors(0xFF000004, 0xFF000005);
        bar.OnStartTrackingTouchEvent = log.Start;
        bar.OnProgressChangedEvent = log.Changed;
        bar.OnStopTrackingTouchEvent = log.Stop;
        var control = (RENVETODiyArcSeekbar)bar.RealView;

        Assert.Equal(30, bar.Progress);
        // ArcWidthWithDefaultStyle arrives as MArcWidth, and ThumbImageHeight arrives as
        // ThumbImgBtnWidth.
        Assert.Equal((8, 9, 60, 4, 24, true), ((int)control.MArcWidth, control.ArcWidth, control.OpenAngle, control.SeekBarPadding, control.ThumbImgBtnWidth, control.ThumbImgBtnShow));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, new[] { control.MArcBackBarColor.Blue, control.ProgressBarColor.Blue, control.OfflineProgressBarColor.Blue, control.ProgressBarStartColor.Blue, control.ProgressBarEndColor.Blue });
        DragAndCheck(control, log, "start True", "changed 40", "stop 40");
    }

    [Fact]
    public void WaveSeekBarOnJobRaisesChangeBeforeStopOnRelease()
    {
        var log = new EventLog();
        var bar = new WaveSeekBarOn { X = 10, Y = 20, Width = 100, Height = 200, MinValue = 10, MaxValue = 50, Progress = 20, ProgressBarUnitSring = "%", CornerRadius = 7, ThumbBtnHeight = 30, IsThumbBtnShow = true, ThumbBtnColor = 0xFF000001, WaveBackgroundColor = 0xFF000002, OfflineProgressBarColor = 0xFF000003 };
        bar.SetProgressBarColors(0xFF000004, 0xFF000005);
        bar.OnStartTrackingTouchEvent = log.Start;
        bar.OnProgressChangedEvent = log.Changed;
        bar.OnStopTrackingTouchEvent = log.Stop;
        var control = (RENVETOOnWaveSeekbar)bar.RealView;

        // A NowProgressY of 150 matches 200 × (1 − (20 − 10) / 40): the height less the filled
        // quarter.
        Assert.Equal((20, 150), (bar.Progress, bar.NowProgressY));
        Assert.Equal(("%", 7, 30, true), (control.ProgressBarUnitSring, (int)control.MCornerRadius, (int)control.ThumbBtnHeight, control.ThumbBtnShow));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, new[] { control.ThumbBtnColor.Blue, control.MWaveBackgroundColor.Blue, control.OfflineProgressBarColor.Blue, control.ProgressBarStartColor.Blue, control.ProgressBarEndColor.Blue });
        // On release this bar raises its change again before stop, so "changed 40" appears twice.
        DragAndCheck(control, log, "start True", "changed 40", "changed 40", "stop 40");
    }

    [Fact]
    public void MinAndMaxGoTogetherWithTheOtherBoundKept()
    {
        var bar = new CurtainSeekBar();
        var control = (HDLOACCurtainSeekBar)bar.RealView;

        bar.MinValue = 20;
        // Setting only MinValue keeps the control's default maximum of 100. Setting MaxValue
        // afterwards keeps the new minimum of 20.
        Assert.Equal((20, 100), (control.MinValue, control.MaxValue));
        bar.MaxValue = 60;
        Assert.Equal((20, 60), (control.MinValue, control.MaxValue));
    }

    [Fact]
    public void ProgressOutsideTheRangeIsClamped()
    {
        var bar = new DiyArcSeekBar { MinValue = 10, MaxValue = 50 };

        // A value above MaxValue or below MinValue is clamped to that bound.
        bar.Progress = 80;
        Assert.Equal(50, bar.Progress);
        bar.Progress = -5;
        Assert.Equal(10, bar.Progress);
    }

    [Fact]
    public void ColoursSplitAsAlphaRedGreenBlueBothWays()
    {
        var arc = new ArcScaleSeekBar { ProgressTextColor = 0xFF112233 };
        var wave = new WaveSeekBarOn { ProgressTextColor = 0xFF112233 };

        foreach (var colour in new[] { ((RENVETOArcScaleSeekBar)arc.RealView).MProgressTextColor, ((RENVETOOnWaveSeekbar)wave.RealView).MProgressTextColor })
        {
            // Both controls take alpha from the top byte and red, green and blue from the next
            // three.
            Assert.Equal((0x11, 0x22, 0x33, 0xFF), (colour.Red, colour.Green, colour.Blue, colour.Alpha));
        }
    }

    [Fact]
    public void MissingThumbFileKeepsTheThumbSetBefore()
    {
        // GetTempFileName creates an empty file, so the path exists when the first thumb is set.
        var file = Path.GetTempFileName();
        var bar = new DiyArcSeekBar { ThumbImagePath = file };
        var control = (RENVETODiyArcSeekbar)bar.RealView;
        var thumb = control.ThumbImgBtnImg;

        bar.ThumbImagePath = "missing.png";

        Assert.NotNull(thumb);
        // A missing file leaves the earlier image in place, while the wrapper still reports the
        // new path.
        Assert.Same(thumb, control.ThumbImgBtnImg);
        Assert.Equal("missing.png", bar.ThumbImagePath);
        File.Delete(file);
    }
}
