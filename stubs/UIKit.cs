// Stand-in for iOS's UIKit: the views, controllers and app object that the library calls, so that
// it runs off the device. None of it is iOS; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    [Flags]
    public enum UIViewAutoresizing
    {
        None = 0,
        FlexibleLeftMargin = 1,
        FlexibleWidth = 2,
        FlexibleRightMargin = 4,
        FlexibleTopMargin = 8,
        FlexibleHeight = 16,
        FlexibleBottomMargin = 32,
        FlexibleDimensions = FlexibleWidth | FlexibleHeight
    }

    public enum UITextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum UIActivityIndicatorViewStyle
    {
        WhiteLarge,
        White,
        Gray
    }

    public class UIColor : NSObject
    {
        private UIColor(byte red, byte green, byte blue, byte alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public static UIColor FromRGBA(byte red, byte green, byte blue, byte alpha)
        {
            return new UIColor(red, green, blue, alpha);
        }

        public static UIColor Black => FromRGBA(0, 0, 0, 255);
        public static UIColor White => FromRGBA(255, 255, 255, 255);
        public static UIColor Clear => FromRGBA(0, 0, 0, 0);

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public byte Alpha { get; }
    }

    public class UIEvent : NSObject
    {
    }

    public class UITouch : NSObject
    {
        private readonly CGPoint point;

        /// <summary>
        /// User's part: a finger at this point of the touched view.
        /// </summary>
        public UITouch(CGPoint point)
        {
            this.point = point;
        }

        /// <summary>
        /// This stub returns the same point whatever view is passed, while UIKit gives the touch's
        /// location converted into that view's coordinates.
        /// </summary>
        public CGPoint LocationInView(UIView view)
        {
            return point;
        }
    }

    public class UIView : NSObject
    {
        private readonly List<UIView> subviews = new List<UIView>();

        public UIView()
        {
        }

        public UIView(CGRect frame)
        {
            Frame = frame;
        }

        public CGRect Frame { get; set; }

        /// <summary>
        /// The middle of Frame; setting it moves Frame.
        /// </summary>
        public CGPoint Center
        {
            get => new CGPoint(Frame.X + Frame.Width / 2, Frame.Y + Frame.Height / 2);
            set => Frame = new CGRect(value.X - Frame.Width / 2, value.Y - Frame.Height / 2, Frame.Width, Frame.Height);
        }

        public bool Hidden { get; set; }
        public UIColor BackgroundColor { get; set; }
        public UIViewAutoresizing AutoresizingMask { get; set; }
        public CALayer Layer { get; } = new CALayer();
        public nint Tag { get; set; }
        public UIView[] Subviews => subviews.ToArray();
        public UIView Superview { get; private set; }

        public virtual void AddSubview(UIView view)
        {
            view.RemoveFromSuperview();
            subviews.Add(view);
            view.Superview = this;
        }

        public void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }

        public void BringSubviewToFront(UIView view)
        {
            if (subviews.Remove(view))
            {
                subviews.Add(view);
            }
        }

        public void SendSubviewToBack(UIView view)
        {
            if (subviews.Remove(view))
            {
                subviews.Insert(0, view);
            }
        }

        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        public void SetNeedsDisplay()
        {
        }

        /// <summary>
        /// These touch methods do nothing in this stub, while UIKit's default implementation passes
        /// the touches on up the responder chain.
        /// </summary>
        public virtual void TouchesBegan(NSSet touches, UIEvent evt)
        {
        }

        public virtual void TouchesMoved(NSSet touches, UIEvent evt)
        {
        }

        public virtual void TouchesEnded(NSSet touches, UIEvent evt)
        {
        }

        public virtual void TouchesCancelled(NSSet touches, UIEvent evt)
        {
        }
    }

    public class DraggingEventArgs : EventArgs
    {
        public DraggingEventArgs(bool decelerate)
        {
            Decelerate = decelerate;
        }

        public bool Decelerate { get; }
    }

    public class UIScrollView : UIView
    {
        private CGPoint contentOffset;

        public event EventHandler Scrolled;
        public event EventHandler DecelerationStarted;
        public event EventHandler<DraggingEventArgs> DraggingEnded;

        public CGSize ContentSize { get; set; }

        public CGPoint ContentOffset
        {
            get => contentOffset;
            set
            {
                if (contentOffset.X == value.X && contentOffset.Y == value.Y)
                {
                    return;
                }
                contentOffset = value;
                Scrolled?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ScrollEnabled { get; set; } = true;
        public bool ShowsHorizontalScrollIndicator { get; set; } = true;
        public bool Bounces { get; set; } = true;
        public bool Decelerating { get; private set; }

        /// <summary>
        /// Moves ContentOffset the least that shows the rect, within the content.
        /// </summary>
        public void ScrollRectToVisible(CGRect rect, bool animated)
        {
            // This stub sets the offset at once and ignores animated, while UIKit animates the
            // scroll when animated is true.
            ContentOffset = new CGPoint(
                Reveal(contentOffset.X, Frame.Width, rect.X, rect.Right, ContentSize.Width),
                Reveal(contentOffset.Y, Frame.Height, rect.Y, rect.Bottom, ContentSize.Height));
        }

        private static nfloat Reveal(nfloat offset, nfloat length, nfloat start, nfloat end, nfloat content)
        {
            if (end > offset + length)
            {
                offset = end - length;
            }
            if (start < offset)
            {
                offset = start;
            }
            return nfloat.Max(0, nfloat.Min(offset, content - length));
        }

        /// <summary>
        /// User's part: a finger drags the content to the offset and lets go, with the content
        /// still moving (decelerate) or not.
        /// </summary>
        public void Drag(CGPoint offset, bool decelerate)
        {
            ContentOffset = offset;
            DraggingEnded?.Invoke(this, new DraggingEventArgs(decelerate));
            if (decelerate)
            {
                // In this stub Decelerating is true only while the DecelerationStarted handlers
                // run, and no deceleration-ended event follows. In UIKit the content keeps moving
                // after the finger lifts, and Decelerating stays true until it stops.
                Decelerating = true;
                DecelerationStarted?.Invoke(this, EventArgs.Empty);
                Decelerating = false;
            }
        }
    }

    public class UIImage : NSObject
    {
        /// <summary>
        /// The image in the file, or null when there is no such file.
        /// </summary>
        public static UIImage FromFile(string filename)
        {
            // This stub returns an empty image for any file that exists, without reading it, while
            // UIKit returns null when the file cannot be read as an image.
            return File.Exists(filename) ? new UIImage() : null;
        }
    }

    public class UIImageView : UIView
    {
    }

    public class UILabel : UIView
    {
        public string Text { get; set; }
        public UIColor TextColor { get; set; }
        public UITextAlignment TextAlignment { get; set; }
    }

    public class UIActivityIndicatorView : UIView
    {
        /// <summary>
        /// This stub ignores the style argument, while UIKit's indicator keeps it and draws with
        /// it.
        /// </summary>
        public UIActivityIndicatorView(UIActivityIndicatorViewStyle style)
        {
        }

        /// <summary>
        /// Nothing spins here.
        /// </summary>
        public void StartAnimating()
        {
        }

        public void StopAnimating()
        {
        }
    }

    public class UIViewController : NSObject
    {
        public UIViewController PresentedViewController { get; private set; }

        /// <summary>
        /// This stub sets PresentedViewController at once, ignores animated and calls the
        /// completion before returning, while UIKit calls the completion after the presentation has
        /// finished.
        /// </summary>
        public void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
        {
            PresentedViewController = viewControllerToPresent;
            completionHandler?.Invoke();
        }
    }

    /// <summary>
    /// The app; here the main thread is the only thread.
    /// </summary>
    public class UIApplication : NSObject
    {
        public static UIApplication SharedApplication { get; } = new UIApplication();

        public void InvokeOnMainThread(Action action)
        {
            action();
        }
    }
}
