using UIKit;

namespace Shared
{
    /// <summary>
    /// The app's root controller.
    /// </summary>
    public class BaseViewController : UIViewController
    {
        /// <summary>
        /// The controller created last.
        /// </summary>
        public static BaseViewController Instance { get; private set; }

        public BaseViewController()
        {
            Instance = this;
        }
    }
}
