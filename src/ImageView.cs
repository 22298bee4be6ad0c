using UIKit;

namespace Shared
{
    /// <summary>
    /// A view that shows an image. Its native view is tagged int.MinValue, the tag that the layouts
    /// let through.
    /// </summary>
    public class ImageView : View
    {
        public ImageView()
        {
            uiView = new UIImageView { Tag = int.MinValue };
        }
    }
}
