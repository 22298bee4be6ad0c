using System.IO;
using Foundation;

namespace Shared.IO
{
    public static class FileUtils
    {
        /// <summary>
        /// The full path of an image file in the app bundle; a rooted path stays as it is.
        /// </summary>
        public static string GetImageFilePath(string fileName)
        {
            return Path.Combine(NSBundle.MainBundle.BundlePath, fileName);
        }
    }
}
