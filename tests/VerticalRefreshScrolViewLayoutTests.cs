/*
 * Checks the vertical refresh layout. Children stack below a header area, pulling the content down
 * shows the header, and releasing past it starts one refresh that lasts until endHeaderRefreshing.
 * Scroll offsets reach ScrolledEventHandler, and with refresh off nothing shows or starts.
 */
using System.Collections.Generic;
using CoreGraphics;
using Shared;
using UIKit;
using Xunit;

public class VerticalRefreshScrolViewLayoutTests
{
    private int refreshes;
    private readonly VerticalRefreshScrolViewLayout layout = new VerticalRefreshScrolViewLayout { Width = 400, Height = 600 };

    public VerticalRefreshScrolViewLayoutTests()
    {
        layout.beginHeaderRefreshingAction = () => refreshes++;
    }

    private UIScrollView ScrollView => (UIScrollView)layout.RealView;

    /// <summary>
    /// The header, its spinner and its label.
    /// </summary>
    private (UIView header, UIView spinner, UILabel label) Header()
    {
        // The header is the scroll view's first subview. Its own first subview holds the spinner
        // and then the label.
        var header = ScrollView.Subviews[0];
        var back = header.Subviews[0];
        return (header, back.Subviews[0], (UILabel)back.Subviews[1]);
    }

    [Fact]
    public void ChildrenStackAndPullThenReleaseRefreshesOnceUntilEnded()
    {
        var first = new ImageView { X = 5, Width = 100, Height = 120 };
        var second = new ImageView { X = 7, Width = 200, Height = 80 };
        var offsets = new List<float>();
        layout.ScrolledEventHandler = (sender, e) => offsets.Add(e.Y);
        layout.IsCanHeaderRefresh = true;
        layout.AddChidren(first);
        layout.AddChidren(second);
        // Children keep their X and stack from Y 40, so the second child sits at 40 + 120 = 160.
        Assert.Equal(new CGRect(5, 40, 100, 120), first.RealView.Frame);
        Assert.Equal(new CGRect(7, 160, 200, 80), second.RealView.Frame);
        // The content is 601 high, one more than the layout, even though the children end at 240.
        Assert.Equal(601, (int)ScrollView.ContentSize.Height);

        ScrollView.ContentOffset = new CGPoint(0, -50);
        var (header, spinner, label) = Header();
        // A pull to -50 shows the header with its release text but no spinner, and starts nothing
        // yet.
        Assert.Equal((false, true, "松开立即刷新", 0), (header.Hidden, spinner.Hidden, label.Text, refreshes));

        ScrollView.Drag(new CGPoint(0, -60), false);
        // Releasing at -60 shows the spinner, sets IsHeaderRefreshing and calls the action once.
        Assert.Equal((false, false, "正在刷新...", true, 1), (header.Hidden, spinner.Hidden, label.Text, layout.IsHeaderRefreshing, refreshes));
        Assert.Equal(new[] { -50f, -60f }, offsets);

        layout.endHeaderRefreshing();
        Assert.Equal((true, false), (header.Hidden, layout.IsHeaderRefreshing));

        layout.RemoveAt(0);
        // Removing the first child moves the second up to 40.
        Assert.Equal(40, second.Y);
    }

    [Fact]
    public void WithRefreshOffNothingShowsOrStarts()
    {
        ScrollView.Drag(new CGPoint(0, -60), false);

        Assert.Equal((true, false, 0), (Header().header.Hidden, layout.IsHeaderRefreshing, refreshes));
    }

    [Fact]
    public void SecondReleaseDuringARefreshStartsNoOther()
    {
        layout.IsCanHeaderRefresh = true;

        ScrollView.Drag(new CGPoint(0, -60), false);
        // A release while IsHeaderRefreshing is still true starts no second refresh.
        ScrollView.Drag(new CGPoint(0, -80), false);

        Assert.Equal(1, refreshes);
    }
}
