/*
 * Checks the horizontal pager's page placement, its tilt of the pages beside the current one, its
 * snap to the nearest page after a drag, and how paddings and removals reposition pages while
 * keeping PageIndex in range. Every test records PageChange calls, so a repeated or missing change
 * shows up in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Shared;
using UIKit;
using Xunit;

public class HorizontalPagesLayoutTests
{
    private readonly List<int> pageChanges = new List<int>();

    /// <summary>
    /// A pager 1000 wide with the default paddings (page 50, row 100), so pages 800 wide stand
    /// 850 apart.
    /// </summary>
    private HorizontalPagesLayout NewPager(int pageCount)
    {
        var pager = new HorizontalPagesLayout { Width = 1000, Height = 500 };
        pager.PageChange = (layout, page) => pageChanges.Add(page);
        for (int i = 0; i < pageCount; i++)
        {
            pager.AddChidren(new ImageView { Width = 800, Height = 500 });
        }
        return pager;
    }

    /// <summary>
    /// The pager's first subview is the scroll view, and that view's subviews are the pages in
    /// order.
    /// </summary>
    private static UIScrollView ScrollView(HorizontalPagesLayout pager) => (UIScrollView)pager.RealView.Subviews[0];

    private static nfloat[] PageXs(HorizontalPagesLayout pager) => ScrollView(pager).Subviews.Select(page => page.Frame.X).ToArray();

    [Fact]
    public void PagesArePlacedAndPageIndexScrollsTiltsAndRaisesPageChangeOnce()
    {
        var pager = NewPager(3);
        var scrollView = ScrollView(pager);
        var pages = scrollView.Subviews;

        // The first page sits at 100 and the pages stand 800 + 50 = 850 apart. The content is 1800
        // + 800 + 100 = 2700 wide.
        Assert.Equal(new nfloat[] { 100, 950, 1800 }, PageXs(pager));
        Assert.Equal(2700, (int)scrollView.ContentSize.Width);

        pager.PageIndex = 1;
        // Setting the same index again must raise no second PageChange.
        pager.PageIndex = 1;

        var upright = CATransform3D.Identity;
        // Perspective with an eye distance of 500. The current page keeps only this, and its
        // neighbours turn 30 degrees about the y axis in opposite directions.
        upright.m34 = -1.0f / 500;
        var angle = (nfloat)(30 * Math.PI / 180);
        Assert.Equal(850, (int)scrollView.ContentOffset.X);
        Assert.Equal(upright, pages[1].Layer.Transform);
        Assert.Equal(upright.Rotate(angle, 0, 1, 0), pages[0].Layer.Transform);
        Assert.Equal(upright.Rotate(-angle, 0, 1, 0), pages[2].Layer.Transform);
        Assert.Equal(new[] { 1 }, pageChanges);
    }

    [Fact]
    public void DragPicksTheNearestPageWithOrWithoutDeceleration()
    {
        var pager = NewPager(3);

        // 1300 / 850 ≈ 1.53 picks page 2, and 400 / 850 ≈ 0.47 picks page 0, whether or not the
        // drag decelerates.
        ScrollView(pager).Drag(new CGPoint(1300, 0), false);
        Assert.Equal(2, pager.PageIndex);
        ScrollView(pager).Drag(new CGPoint(400, 0), true);
        Assert.Equal(0, pager.PageIndex);
        Assert.Equal(new[] { 2, 0 }, pageChanges);
    }

    [Fact]
    public void OnePagePagerIsDraggedWithoutTiltingAMissingPage()
    {
        var pager = NewPager(1);

        // A lone page has no neighbours to tilt, and staying on page 0 raises no change.
        ScrollView(pager).Drag(new CGPoint(30, 0), false);

        Assert.Equal(0, pager.PageIndex);
        Assert.Empty(pageChanges);
    }

    [Fact]
    public void PaddingsAndRemovalsReplacePagesAndKeepPageIndexInRange()
    {
        var pager = NewPager(3);
        pager.JMBJ = 20;
        pager.TCBJ = 30;
        // With these values the first page sits at 50 and the pages stand 820 apart.
        Assert.Equal(new nfloat[] { 50, 870, 1690 }, PageXs(pager));

        pager.PageIndex = 2;
        // Index 5 is past the last page and leaves PageIndex at 2. Removals at 3 and -1 are out of
        // range and keep all three pages.
        pager.PageIndex = 5;
        pager.RemoveAt(3);
        pager.RemoveAt(-1);
        Assert.Equal((2, 3), (pager.PageIndex, pager.ChildrenCount));

        pager.RemoveAt(2);
        // Removing the current last page leaves the others where they stood and pulls PageIndex
        // back to 1.
        Assert.Equal(new nfloat[] { 50, 870 }, PageXs(pager));
        Assert.Equal(1, pager.PageIndex);

        pager.RemoveAll();
        Assert.Equal((0, 0), (pager.PageIndex, pager.ChildrenCount));
    }
}
