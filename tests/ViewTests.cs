/*
 * Checks that touches on a layout's native view reach its MouseDown and MouseUp handlers, in that
 * order, carrying the touch location.
 */
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Shared;
using UIKit;
using Xunit;

public class ViewTests
{
    [Fact]
    public void TouchOnLayoutReachesItsHandlersWithThePoint()
    {
        var layout = new VerticalRefreshScrolViewLayout();
        var seen = new List<string>();
        layout.MouseDownEventHandler = (sender, e) => seen.Add($"down {e.X},{e.Y}");
        layout.MouseUpEventHandler = (sender, e) => seen.Add($"up {e.X},{e.Y}");
        // One touch at (12, 34) both begins and ends, so each handler must see that point.
        var touches = new NSSet(new UITouch(new CGPoint(12, 34)));

        layout.RealView.TouchesBegan(touches, new UIEvent());
        layout.RealView.TouchesEnded(touches, new UIEvent());

        Assert.Equal(new[] { "down 12,34", "up 12,34" }, seen);
    }
}
