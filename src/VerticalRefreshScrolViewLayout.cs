/*
 * Provides a vertically scrolling container with pull-to-refresh. A UIScrollView subclass reports
 * scroll offsets and touches back to the layout, which stacks its children one under another below
 * a 40-point header. When scrolling reaches the top, the header appears with the ready text; when
 * a drag ends there, the spinner starts, IsHeaderRefreshing is set and beginHeaderRefreshingAction
 * runs. The caller must later call endHeaderRefreshing to hide the header and allow the next
 * refresh. Nothing happens until IsCanHeaderRefresh is set to true.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Shared
{
    /// <summary>
    /// 需要上下滑动，并且具有下拉刷新的布局
    /// </summary>
    public class VerticalRefreshScrolViewLayout : ViewGroup
    {
        /// <summary>
        /// The native scroll view created in the constructor; all scrolling properties and the
        /// top-reached hooks go through it.
        /// </summary>
        private MyVerticalRefreshScrolViewLayout mVerticalRefreshScrolViewLayout => viewGroup as MyVerticalRefreshScrolViewLayout;
        /// <summary>
        /// 下拉刷新头部
        /// </summary>
        private string _mHeaderRefreshingText = "正在刷新...";
        /// <summary>
        /// 可刷新松开
        /// </summary>
        private string _mHeaderReadyRefreshText = "松开立即刷新";

        /// <summary>
        /// Runs once per refresh, when a drag is released at the top; the caller loads data and
        /// then calls endHeaderRefreshing.
        /// </summary>
        public Action beginHeaderRefreshingAction;

        /// <summary>
        /// The header band shown at the top of the content; it starts hidden and sits above the
        /// first child, which ReLocation places at Y = 40.
        /// </summary>
        private IosRefreshLoading mHeaderLoadingView;

        public VerticalRefreshScrolViewLayout()
        {
            viewGroup = new MyVerticalRefreshScrolViewLayout(this);
            realViewGroup = viewGroup;
            // Created with a fixed 400 by 40 frame at the content origin, the same height as the
            // gap ReLocation leaves above the first child.
            mHeaderLoadingView = new IosRefreshLoading(new CGRect(0, 0, 400, 40))
            {
                BackgroundColor = UIColor.Black
            };
            realViewGroup.AddSubview(mHeaderLoadingView);
            // Reaching the top while scrolling only reveals the header; the refresh itself starts
            // on release, through AlreadyToTopUpAction.
            mVerticalRefreshScrolViewLayout.AlreadyToTopAction = () =>
              {
                  beginHeaderRefreshing();
              };
            mVerticalRefreshScrolViewLayout.AlreadyToTopUpAction = () =>
            {
                showHeaderAnimationBeginToRefresh();
            };
        }
        private void showHeaderLoadingView()
        {
            // While the user is still pulling, the spinner is hidden and only the release text
            // shows.
            mHeaderLoadingView.hideProgress();
            setHeaderLoadingViewText(_mHeaderReadyRefreshText);
            mHeaderLoadingView.Hidden = false;
        }
        private void showHeaderAnimationBeginToRefresh()
        {
            // Both flags guard the start: a disabled layout ignores releases, and a release during
            // an ongoing refresh does not call beginHeaderRefreshingAction again.
            if (!IsCanHeaderRefresh)
            {
                return;
            }
            if (!IsHeaderRefreshing)
            {
                mHeaderLoadingView.showProgress();
                setHeaderLoadingViewText(_mHeaderRefreshingText);
                IsHeaderRefreshing = true;
                beginHeaderRefreshingAction?.Invoke();
            }
        }
        private void setHeaderLoadingViewText(string mes)
        {
            mHeaderLoadingView.uiLabel.Text = mes;
        }
        private void hideHeaderLoadingView()
        {
            mHeaderLoadingView.Hidden = true;
        }

        #region 业务
        /// <summary>
        /// Changing these texts affects only the next time the header is shown; text already on
        /// screen is not updated.
        /// </summary>
        public string mHeaderRefreshingText
        {
            get
            {
                return _mHeaderRefreshingText;
            }

            set
            {
                _mHeaderRefreshingText = value;
            }
        }
        public string mHeaderReadyRefreshText
        {
            get
            {
                return _mHeaderReadyRefreshText;
            }

            set
            {
                _mHeaderReadyRefreshText = value;
            }
        }

        bool _isCanHeaderRefresh = false;
        /// <summary>
        /// Defaults to false, so pull-to-refresh does nothing until the caller enables it.
        /// </summary>
        public bool IsCanHeaderRefresh
        {
            get
            {
                return _isCanHeaderRefresh;
            }

            set
            {
                _isCanHeaderRefresh = value;
            }
        }
        bool _isHeaderRefreshing = false;
        /// <summary>
        /// Set by a release at the top and cleared only by endHeaderRefreshing; while it is true,
        /// further pulls neither reshow the ready header nor restart the refresh.
        /// </summary>
        public bool IsHeaderRefreshing
        {
            get
            {
                return _isHeaderRefreshing;
            }

            set
            {
                _isHeaderRefreshing = value;
            }
        }
        #endregion
        #region 方法

        /// <summary>
        /// Called on every scroll event at or above the top, and callable directly; it only shows
        /// the ready header and never starts the refresh itself.
        /// </summary>
        public void beginHeaderRefreshing()
        {
            if (!IsCanHeaderRefresh)
            {
                return;
            }
            if (!IsHeaderRefreshing)
            {
                showHeaderLoadingView();
            }
        }

        public void endHeaderRefreshing()
        {
            // A running refresh is ended even if refresh has been turned off since it began.
            if (!IsCanHeaderRefresh && !IsHeaderRefreshing)
            {
                return;
            }
            // Hiding the header and clearing the flag together lets the next release at the top
            // start a new refresh.
            if (IsHeaderRefreshing)
            {
                hideHeaderLoadingView();
                IsHeaderRefreshing = false;
            }
        }

        /// <summary>
        /// Each change to the child list is followed by ReLocation, so positions and content size
        /// stay in step with viewList.
        /// </summary>
        public override void AddChidren(View view)
        {
            base.AddChidren(view);
            ReLocation();
        }
        /// <summary>
        /// 重新定位
        /// </summary>
        public virtual void ReLocation()
        {
            // With no children the method returns before touching ContentSize, so RemoveAll leaves
            // the previous content size in place.
            if (viewList.Count == 0)
            {
                return;
            }
            var rectFrame = viewList[0].RealView.Frame;
            // The first child starts at 40, leaving the header band free above it.
            rectFrame.Y = 40;
            viewList[0].RealView.Frame = rectFrame;
            for (int i = 1; i < viewList.Count; i++)
            {
                rectFrame = viewList[i].RealView.Frame;
                // Each later child starts at the previous one's bottom, ignoring its own earlier
                // Y; children 100 and 200 tall land at 40 and 140.
                rectFrame.Y = viewList[i - 1].RealView.Frame.Bottom;
                viewList[i].RealView.Frame = rectFrame;
            }
            // Content height is the last child's bottom, or Height + 1 when that fits inside the
            // view, so the content is always taller than the view and can be pulled; with Height
            // 600 and the example above, the bottom is 340, giving 601. Width 0 gives no
            // horizontal content.
            mVerticalRefreshScrolViewLayout.ContentSize = new CGSize(0, viewList[viewList.Count - 1].Bottom <= Height ? Height + 1 : viewList[viewList.Count - 1].Bottom);
        }
        public override void RemoveAll()
        {
            base.RemoveAll();
            ReLocation();
        }
        internal override void Remove(View view)
        {
            base.Remove(view);
            ReLocation();
        }
        public override void RemoveAt(int index)
        {
            base.RemoveAt(index);
            ReLocation();
        }
        #endregion

        public bool ScrollEnabled { get { return mVerticalRefreshScrolViewLayout.ScrollEnabled; } set { mVerticalRefreshScrolViewLayout.ScrollEnabled = value; } }
        public bool Decelerating { get { return mVerticalRefreshScrolViewLayout.Decelerating; } }

        /// <summary>
        /// Receives the current content offset as X and Y on every scroll, with the native scroll
        /// view as sender.
        /// </summary>
        public EventHandler<MouseEventArgs> ScrolledEventHandler;

        #region 重写UI事件

        private class MyVerticalRefreshScrolViewLayout : UIScrollView
        {
            /// <summary>
            /// A weak back-reference, so the scroll view does not keep its owning layout alive;
            /// each use goes through ?. and tolerates null.
            /// </summary>
            [Weak]
            private VerticalRefreshScrolViewLayout VerticalRefreshScrolViewLayout;

            public Action AlreadyToTopAction;
            public Action AlreadyToTopUpAction;
            public Action AlreadyToBottomAction;

            public MyVerticalRefreshScrolViewLayout(VerticalRefreshScrolViewLayout VerticalRefreshScrolViewLayout) : base()
            {
                this.VerticalRefreshScrolViewLayout = VerticalRefreshScrolViewLayout;
                Scrolled += (sender, e) =>
                {
                    // The first of two Scrolled handlers; it only forwards the offset, while the
                    // second checks for the top.
                    this.VerticalRefreshScrolViewLayout?.ScrolledEventHandler?.Invoke(this, new MouseEventArgs { X = (float)ContentOffset.X, Y = (float)ContentOffset.Y });
                };
                // A scroll that reaches the top, or pulls past it, and a drag that ends there, tell
                // the layout.
                Scrolled += (sender, e) =>
                {
                    if (ContentOffset.Y <= 0)
                    {
                        AlreadyToTopAction?.Invoke();
                    }
                };
                DraggingEnded += (sender, e) =>
                {
                    if (ContentOffset.Y <= 0)
                    {
                        AlreadyToTopUpAction?.Invoke();
                    }
                };
            }

            public override void TouchesBegan(NSSet touches, UIEvent evt)
            {
                // Touches go to the shared TouchEvent as Down, Move, Up or Cancel with the
                // location of one touch in scroll view coordinates, which include the current
                // content offset.
                VerticalRefreshScrolViewLayout?.TouchEvent(EventActions.Down, (touches.AnyObject as UITouch).LocationInView(this));
            }

            public override void TouchesMoved(NSSet touches, UIEvent evt)
            {
                VerticalRefreshScrolViewLayout?.TouchEvent(EventActions.Move, (touches.AnyObject as UITouch).LocationInView(this));
            }

            public override void TouchesEnded(NSSet touches, UIEvent evt)
            {
                VerticalRefreshScrolViewLayout?.TouchEvent(EventActions.Up, (touches.AnyObject as UITouch).LocationInView(this));
            }

            public override void TouchesCancelled(NSSet touches, UIEvent evt)
            {
                VerticalRefreshScrolViewLayout?.TouchEvent(EventActions.Cancel, (touches.AnyObject as UITouch).LocationInView(this));
            }

            public override void AddSubview(UIView view)
            {
                // Only an exact UIImageView is dropped, and only when its Tag is not int.MinValue;
                // subclasses pass, and code that must add a plain UIImageView has to give it that
                // tag first.
                if (view.GetType() == typeof(UIImageView) && view.Tag != int.MinValue)
                {
                    return;
                }
                base.AddSubview(view);
            }
        }
        #endregion
    }

    /// <summary>
    /// The refresh header view: a spinner above a centred label inside a background view, created
    /// hidden.
    /// </summary>
    class IosRefreshLoading : UIView
    {
        UIActivityIndicatorView activitySpinner = new UIActivityIndicatorView(UIActivityIndicatorViewStyle.WhiteLarge);
        public UILabel uiLabel = new UILabel();
        UIView backUIView = new UIView(new CGRect(0, 0, 160, 40));
        uint loadingBackgroundColor;
        public IosRefreshLoading(CGRect frame)
        {
            Frame = frame;
            Hidden = true;
            AutoresizingMask = UIViewAutoresizing.FlexibleDimensions | UIViewAutoresizing.FlexibleTopMargin | UIViewAutoresizing.FlexibleLeftMargin | UIViewAutoresizing.FlexibleRightMargin | UIViewAutoresizing.FlexibleBottomMargin;

            // backUIView starts at 160 by 40 but is resized to the given frame and centred; for
            // 400 by 40 it becomes 400 by 40, centred at (200, 20).
            CGRect rectFrame = backUIView.Frame;
            rectFrame.Width = frame.Width;
            rectFrame.Height = frame.Height;
            backUIView.Frame = rectFrame;
            CGPoint centerPoint = backUIView.Center;
            centerPoint.X = Frame.Width / 2;
            centerPoint.Y = Frame.Height / 2;
            backUIView.Center = centerPoint;
            AddSubview(backUIView);

            centerPoint = activitySpinner.Center;
            centerPoint.X = backUIView.Frame.Width / 2;
            // The spinner is centred horizontally with centre Y at (height - 22) / 2; for height
            // 40 that is 9.
            centerPoint.Y = (backUIView.Frame.Height - 22) / 2;
            activitySpinner.Center = centerPoint;
            backUIView.AddSubview(activitySpinner);
            activitySpinner.BackgroundColor = UIColor.Clear;

            rectFrame = uiLabel.Frame;
            // The label is 22 points tall, spans the full width and starts 22 points below the
            // spinner's bottom edge.
            rectFrame.Y = activitySpinner.Frame.Bottom + 22;
            rectFrame.Width = backUIView.Frame.Width;
            rectFrame.Height = 22;
            uiLabel.Frame = rectFrame;
            uiLabel.BackgroundColor = UIColor.Clear;
            uiLabel.TextColor = UIColor.White;
            uiLabel.TextAlignment = UITextAlignment.Center;
            backUIView.AddSubview(uiLabel);
        }

        public void showProgress()
        {
            activitySpinner.Hidden = false;
            activitySpinner.StartAnimating();
        }

        public void hideProgress()
        {
            activitySpinner.Hidden = true;
            activitySpinner.StopAnimating();
        }

        public void Start()
        {
            // Start and Hide return at once when the view has no superview, since both reorder it
            // within that superview.
            if (Superview == null)
            {
                return;
            }
            BackgroundColor = UIColor.FromRGBA(50, 50, 50, 240);
            Hidden = false;
            activitySpinner.StartAnimating();
            Superview.BringSubviewToFront(this);
        }

        public void Hide()
        {
            if (Superview == null)
            {
                return;
            }
            Hidden = true;
            activitySpinner.StopAnimating();
            Superview.SendSubviewToBack(this);
        }

        public virtual uint LodingBackgroundColor
        {
            get { return loadingBackgroundColor; }
            set
            {
                loadingBackgroundColor = value;
                // The colour goes to the inner backUIView with 6-point rounded corners and no
                // border; masking to bounds clips its content to those corners.
                if (GetType() != typeof(ImageView))
                {
                    // Same ARGB unpacking as elsewhere: 0xF0323232 gives A = 240 and R = G = B =
                    // 50.
                    byte itemR = (byte)((loadingBackgroundColor / (256 * 256)) % 256);
                    byte itemG = (byte)((loadingBackgroundColor / 256) % 256);
                    byte itemB = (byte)(loadingBackgroundColor % 256);
                    byte itemA = (byte)((loadingBackgroundColor / (256 * 256 * 256)) % 256);
                    backUIView.BackgroundColor = UIColor.FromRGBA(itemR, itemG, itemB, itemA);
                    backUIView.Layer.MasksToBounds = true;
                    backUIView.Layer.CornerRadius = 6f;
                    backUIView.Layer.BorderWidth = 0f;
                }
            }
        }
    }
}
