/*
 * Lays child views out as horizontal pages inside a scroll view, which is itself wrapped in a
 * plain UIView. Adding or removing pages, or changing the spacing, calls ReLocation to reposition
 * the pages and resize the scrollable content. Setting PageIndex scrolls the chosen page to one
 * margin from the left edge and tilts its neighbours in 3D. It also raises PageChange when the
 * index changes. The nested scroll view turns its offset into a page index when a drag ends or
 * deceleration starts, and forwards raw touches to the layout.
 */
using System;
using CoreGraphics;
using CoreAnimation;
using UIKit;
using Foundation;

namespace Shared
{
	/// <para>横向选页布局</para>
	public class HorizontalPagesLayout : ViewGroup
	{ 
		/// <summary>
		/// 分页变更
		/// </summary>
		public Action<HorizontalPagesLayout, int> PageChange;
		//UIScrolView
		MyHorizontalPagesLayout iosUIScrolView = null;
		public HorizontalPagesLayout()
		{
			viewGroup = new UIView();
			iosUIScrolView = new MyHorizontalPagesLayout(this);
			realViewGroup = iosUIScrolView;
			iosUIScrolView.ShowsHorizontalScrollIndicator = false;
			viewGroup.AddSubview(iosUIScrolView);
			//默认页间距
			_PagePadding = Application.GetRealWidth(50);
			// 100 equals TCBJ plus JMBJ (50 + 50), the same relation both setters keep.
			_RowPadding = Application.GetRealWidth(100);
			_TCBJ = Application.GetRealWidth(50);
		}

		int _PagePadding;
		/// <summary>
		/// 页间距
		/// </summary>
		public int JMBJ
		{
			get
			{
				return _PagePadding;
			}
			set
			{
				_PagePadding = value;
				// _RowPadding is the outer margin before the first and after the last page, and is
				// always TCBJ + JMBJ. For example, TCBJ 50 and JMBJ 30 give 80.
				_RowPadding = _TCBJ + _PagePadding;
				RefreshScrollWidth();
				ReLocation();
			}
		}
		int _RowPadding;
		int _TCBJ;
		public int TCBJ
		{
			get
			{
				return _TCBJ;
			}
			set
			{
				_TCBJ = value;
				_RowPadding = _TCBJ + _PagePadding;
				RefreshScrollWidth();
				ReLocation();
			}
		}

		/// <summary>
		/// 更新滚动区域
		/// </summary>
		void RefreshScrollWidth()
		{
			// Used as the divisor that maps the scroll offset to a page index. With frame width
			// 640, row padding 100 and page padding 50, it is 640 - 200 + 50 = 490: one page
			// stride, when each page is the frame width minus both margins.
			mScrollWidth = (int)RealView.Frame.Width - (2 * _RowPadding) + _PagePadding;
		}

		/// <summary>
		/// 可否移动
		/// </summary>
		public bool ScrollEnabled {
			get
			{
				return iosUIScrolView.ScrollEnabled;
			}
			set
			{
				iosUIScrolView.ScrollEnabled = value;
			}
		}
		int mScrollWidth; 
		int pageIndex = 0;
		/// <summary>
		/// 当前选中的页面
		/// </summary>
		/// <value>The index of the page.</value>
		public int PageIndex
		{
			set
			{
				//检查数据
				if(value < 0 || ChildrenCount <= value)
				{
					return;
				}

				//更新数据
				var oldValue = pageIndex;
				pageIndex = value; 
				// The index is stored, but scrolling, tilting and PageChange are skipped until
				// IsCanRefresh is true.
				if(!IsCanRefresh)
				{//等长宽初始化完成后在进行初始化
					return;
				}

				//滚动当前页面
				var frame = iosUIScrolView.Frame;
				var size = frame.Size;
				RefreshView2();
				CGRect rect = new CGRect(pageIndex * size.Width, 0,
											size.Width, size.Height);
				// Pages after the first are scrolled so their left edge sits one margin in. For
				// example, page 2 at X 1080 with row padding 100 gives a target X of 980.
				if(pageIndex != 0)
				{
					var r = iosUIScrolView.Subviews[pageIndex].Frame;
					var x = r.X-_RowPadding;
					 rect = new CGRect(x, 0,
											size.Width, size.Height);
				}
				iosUIScrolView.ScrollRectToVisible(rect, false);

				// Reselecting the current page still re-scrolls and re-tilts, but PageChange fires
				// only on a real change.
				if (oldValue != pageIndex)
				{
					if (null != PageChange)
					{
						PageChange(this, pageIndex);
					}

				}
			}
            get
            {
				return pageIndex;
			}
		}

		public override void AddChidren(View view)
		{
			base.AddChidren(view);
			ReLocation();
		}

		/// <summary>
		/// 重新布置页
		/// </summary>
		public virtual void ReLocation()
		{

			// Subviews is indexed directly, so this relies on AddSubview admitting only pages.
			if(iosUIScrolView.Subviews.Length == 0)
            {//无任何项时
				return;
            }
			//第一个区域
			var r = iosUIScrolView.Subviews[0].Frame;
			// Only X is changed. Widths and heights stay as the pages set them. Each following
			// page starts at the previous right edge plus the page gap.
			r.X = _RowPadding;
			iosUIScrolView.Subviews[0].Frame = r;
			//更新其它区域
			for (int i = 1; i < iosUIScrolView.Subviews.Length; i++)
			{
				var rectTemp = iosUIScrolView.Subviews[i].Frame;
				rectTemp.X = iosUIScrolView.Subviews[i - 1].Frame.Right + _PagePadding;
				iosUIScrolView.Subviews[i].Frame = rectTemp;
			}
			// The trailing margin lets the last page scroll to the same left offset as the others.
			iosUIScrolView.ContentSize = new CGSize(iosUIScrolView.Subviews[iosUIScrolView.Subviews.Length - 1].Frame.Right + _RowPadding, iosUIScrolView.Frame.Height);
		}
		/// <summary>
		/// Radians; the TransformAngle setter takes degrees and converts them.
		/// </summary>
		nfloat transformAngle = (nfloat)(30 * Math.PI / 180);
		//角度值
		public int TransformAngle
		{
			set
			{
				transformAngle = (nfloat)(value * Math.PI / 180);
			}
		}
		/// <summary>
		/// 更新一下与选中项相关的视图
		/// </summary>
		void RefreshView2()
		{
			CATransform3D m = CATransform3D.Identity;
			// m34 adds perspective, so rotation about the Y axis looks foreshortened.
			m.m34 = -1.0f / 500;

			// The selected page gets an unrotated transform. The page before it turns by +angle
			// and the page after by -angle. Pages further away keep whatever transform they last
			// had.
			if (PageIndex == 0)
			{
				var m1 = m.Scale(1, 1, 1);
				iosUIScrolView.Subviews[0].Layer.Transform = m1;
				// The second page is tilted away only when there is one.
				if (1 < iosUIScrolView.Subviews.Length)
				{
					var m2 = m1.Rotate(-1 * transformAngle, 0, 1, 0);
					iosUIScrolView.Subviews[1].Layer.Transform = m2;
				}
			}
			else
			{
				var m1 = m.Scale(1, 1, 1);
				iosUIScrolView.Subviews[PageIndex].Layer.Transform = m1;
				var m2 = m1.Rotate(transformAngle, 0, 1, 0);
				iosUIScrolView.Subviews[PageIndex - 1].Layer.Transform = m2;
				if (PageIndex <= iosUIScrolView.Subviews.Length - 2)
				{
					var m3 = m1.Rotate(-1 * transformAngle, 0, 1, 0);
					iosUIScrolView.Subviews[PageIndex + 1].Layer.Transform = m3;
				}
			}
		}

		/// <summary>
		/// 更新一下与选中项相关的视图
		/// </summary>
		void RefreshView()
		{
			System.Console.WriteLine(string.Format(" tempPageIndex:{0}", pageIndex));
			if(PageIndex == 0)
			{
				// Unlike RefreshView2, this works on frames: the selected page gets the full
				// height at Y 0, and neighbours are 40 shorter and start 20 down.
				var r = iosUIScrolView.Subviews[0].Frame;
				r.Height = iosUIScrolView.Frame.Height;
				r.Y = 0;
				iosUIScrolView.Subviews[0].Frame = r;

				if (1 < iosUIScrolView.Subviews.Length)
				{
					var r1 = iosUIScrolView.Subviews[1].Frame;
					r1.Height = iosUIScrolView.Frame.Height - 40;
					r1.Y = 20;
					iosUIScrolView.Subviews[1].Frame = r1;
				}
			}
			else
			{
				var r = iosUIScrolView.Subviews[PageIndex].Frame;
				r.Height = iosUIScrolView.Frame.Height;
				r.Y = 0;
				iosUIScrolView.Subviews[PageIndex].Frame = r;

				var r1 = iosUIScrolView.Subviews[PageIndex  - 1].Frame;
				r1.Height = iosUIScrolView.Frame.Height - 40;
				r1.Y = 20;
				iosUIScrolView.Subviews[PageIndex - 1].Frame = r1;
				if (PageIndex <= iosUIScrolView.Subviews.Length - 2)
				{
					var r2 = iosUIScrolView.Subviews[PageIndex + 1].Frame;
					r2.Height = iosUIScrolView.Frame.Height - 40;
					r2.Y = 20;
					iosUIScrolView.Subviews[PageIndex + 1].Frame = r2;
				}
			}
		}

		/// <summary>
		/// 修改宽度
		/// </summary>
		/// <value>The width.</value>
		public override int Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
				// Only the scroll divisor is refreshed here; page positions are not recomputed.
				RefreshScrollWidth();
            }
        }

		/// <summary>
		/// 修改高度
		/// </summary>
		/// <value>The height.</value>
		public override int Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		/// <summary>
		/// 移除
		/// </summary>
		/// <param name="view">View.</param>
		internal override void Remove(View view)
		{
			base.Remove(view);
			ReLocation();
			//检查页码范围
			if(PageIndex > ChildrenCount - 1)
			{
				//重置到前一个
				PageIndex = ChildrenCount - 1;
			}
		}

		/// <summary>
		/// 移出所有子项
		/// </summary>
		public override void RemoveAll()
		{
			//移出所有子项
			base.RemoveAll();
			//重新布局
			ReLocation();
			//回到第一页
			PageIndex = 0;
		}

		public override void RemoveAt(int index)
		{
			// Out-of-range indexes are ignored.
			if (viewList.Count - 1 < index || index < 0)
			{
				return;
			}
			Remove(viewList[index]);
		}

		class MyHorizontalPagesLayout : UIScrollView
		{
			int mTouchSlop = 20;
			/// <summary>
			/// Weak, so the scroll view does not keep its owning layout alive; the touch handlers
			/// therefore use null-conditional calls.
			/// </summary>
			[Weak]
			HorizontalPagesLayout HorizontalPagesLayout;
			bool bMove = false;
			public MyHorizontalPagesLayout(HorizontalPagesLayout HorizontalPagesLayout)
            {
				this.HorizontalPagesLayout = HorizontalPagesLayout;
				Scrolled += (s, e) => 
				{
					// Only logs; the page is not changed while scrolling.
					int tempPageIndex = Convert.ToInt32(ContentOffset.X / this.HorizontalPagesLayout.mScrollWidth);
					System.Console.WriteLine(string.Format("Scrolled-------{0}  tempPageIndex:{1}", ContentOffset.X, tempPageIndex));
				};
				DecelerationStarted += (s, e) =>
				{
					// The index comes from the offset at the start of deceleration, rounded to
					// nearest. For example, 700 / 490 ≈ 1.43 gives page 1. The PageIndex setter
					// then snaps there without animation.
					int tempPageIndex = Convert.ToInt32(ContentOffset.X / this.HorizontalPagesLayout.mScrollWidth);
					this.HorizontalPagesLayout.PageIndex = tempPageIndex;
				};
				DraggingEnded += (o, e) => {
					// user released finger, EndScrollingDeceleration will not be called, so do the same here
					// When the drag ends with deceleration, DecelerationStarted sets the page
					// instead, so the page is set once either way.
					if (!e.Decelerate)
					{
						int tempPageIndex = Convert.ToInt32(ContentOffset.X / this.HorizontalPagesLayout.mScrollWidth);
						this.HorizontalPagesLayout.PageIndex = tempPageIndex;
					}
				};
			}

			public override void TouchesBegan(NSSet touches, UIEvent evt)
			{
				//用户触摸了屏幕
				HorizontalPagesLayout?.TouchEvent(EventActions.Down, (touches.AnyObject as UITouch).LocationInView(this));
			}

			public override void TouchesMoved(NSSet touches, UIEvent evt)
			{
				HorizontalPagesLayout?.TouchEvent(EventActions.Move, (touches.AnyObject as UITouch).LocationInView(this));
			}
			public override void TouchesEnded(NSSet touches, UIEvent evt)
			{
				//全部结束
				HorizontalPagesLayout?.TouchEvent(EventActions.Up, (touches.AnyObject as UITouch).LocationInView(this));
			}

			public override void TouchesCancelled(NSSet touches, UIEvent evt)
			{
				HorizontalPagesLayout?.TouchEvent(EventActions.Cancel, (touches.AnyObject as UITouch).LocationInView(this));
			}

			/// <summary>
			/// 不要暴露ScrolView的视图结构
			/// </summary>
			/// <param name="view">View.</param>
			public override void AddSubview(UIView view)
			{
				// Drops image views whose Tag is not int.MinValue, and scroll indicator views.
				// This keeps Subviews to pages only, so its indexes match page order for
				// ReLocation and PageIndex.
				if (view.GetType() == typeof(UIImageView) && (int)view.Tag != int.MinValue)
				{//不知道是么东东
					return;
				}
				if(view.ToString().Contains("UIScrollViewScrollIndicator"))
				{
					return;
				}
				base.AddSubview(view);
			}
		}
	}
}
