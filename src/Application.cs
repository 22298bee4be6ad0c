using System;
using UIKit;

namespace Shared
{
    /// <summary>
    /// The app's screen and main thread.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The screen width that lengths are given on.
        /// </summary>
        public static int DesignWidth = 1080;

        /// <summary>
        /// The width of this screen.
        /// </summary>
        public static int CurrentWidth = 1080;

        /// <summary>
        /// A length given on the design width, scaled to this screen.
        /// </summary>
        public static int GetRealWidth(int width)
        {
            return width * CurrentWidth / DesignWidth;
        }

        public static void RunOnMainThread(Action action)
        {
            UIApplication.SharedApplication.InvokeOnMainThread(action);
        }
    }
}
