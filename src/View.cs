using System;
using CoreGraphics;
using UIKit;

namespace Shared
{
    /// <summary>
    /// Base of every control: holds the native view, places it, and raises its touches as events.
    /// </summary>
    public class View
    {
        /// <summary>
        /// The native view.
        /// </summary>
        protected UIView uiView;

        public EventHandler<MouseEventArgs> MouseDownEventHandler;
        public EventHandler<MouseEventArgs> MouseMoveEventHandler;
        public EventHandler<MouseEventArgs> MouseUpEventHandler;

        public UIView RealView => uiView;

        /// <summary>
        /// The native frame; empty while there is no native view yet.
        /// </summary>
        private CGRect frame
        {
            get => uiView?.Frame ?? default;
            set => uiView.Frame = value;
        }

        public virtual int X
        {
            get => (int)frame.X;
            set => frame = new CGRect(value, frame.Y, frame.Width, frame.Height);
        }

        public virtual int Y
        {
            get => (int)frame.Y;
            set => frame = new CGRect(frame.X, value, frame.Width, frame.Height);
        }

        public virtual int Width
        {
            get => (int)frame.Width;
            set => frame = new CGRect(frame.X, frame.Y, value, frame.Height);
        }

        public virtual int Height
        {
            get => (int)frame.Height;
            set => frame = new CGRect(frame.X, frame.Y, frame.Width, value);
        }

        public int Bottom => (int)frame.Bottom;

        /// <summary>
        /// True once the view has a width and a height.
        /// </summary>
        public bool IsCanRefresh => 0 < Width && 0 < Height;

        /// <summary>
        /// Raises the handler of a touch on the native view, with the touch's point.
        /// </summary>
        internal void TouchEvent(EventActions eventAction, CGPoint point)
        {
            var mouseEventArgs = new MouseEventArgs { X = (float)point.X, Y = (float)point.Y };
            switch (eventAction)
            {
                case EventActions.Down:
                    MouseDownEventHandler?.Invoke(this, mouseEventArgs);
                    break;
                case EventActions.Move:
                    MouseMoveEventHandler?.Invoke(this, mouseEventArgs);
                    break;
                default:
                    MouseUpEventHandler?.Invoke(this, mouseEventArgs);
                    break;
            }
        }
    }
}
