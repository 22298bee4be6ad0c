using System.Collections.Generic;
using CoreGraphics;
using UIKit;

namespace Shared
{
    /// <summary>
    /// A view that holds child views.
    /// </summary>
    public class ViewGroup : View
    {
        /// <summary>
        /// The outer native view.
        /// </summary>
        protected UIView viewGroup
        {
            get => uiView;
            set => uiView = value;
        }

        /// <summary>
        /// The native view that the children are added to.
        /// </summary>
        protected UIView realViewGroup;

        protected List<View> viewList = new List<View>();

        public int ChildrenCount => viewList.Count;

        public virtual void AddChidren(View view)
        {
            viewList.Add(view);
            realViewGroup.AddSubview(view.RealView);
        }

        internal virtual void Remove(View view)
        {
            viewList.Remove(view);
            view.RealView.RemoveFromSuperview();
        }

        public virtual void RemoveAll()
        {
            for (int i = viewList.Count - 1; 0 <= i; i--)
            {
                Remove(viewList[i]);
            }
        }

        public virtual void RemoveAt(int index)
        {
            Remove(viewList[index]);
        }

        public override int Width
        {
            get => base.Width;
            set
            {
                base.Width = value;
                FillRealViewGroup();
            }
        }

        public override int Height
        {
            get => base.Height;
            set
            {
                base.Height = value;
                FillRealViewGroup();
            }
        }

        /// <summary>
        /// An inner view that holds the children fills the outer one.
        /// </summary>
        private void FillRealViewGroup()
        {
            if (realViewGroup != viewGroup)
            {
                realViewGroup.Frame = new CGRect(0, 0, viewGroup.Frame.Width, viewGroup.Frame.Height);
            }
        }
    }
}
