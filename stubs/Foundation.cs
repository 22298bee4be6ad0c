// Stand-in for iOS's Foundation framework: the few members the library calls, so that it runs off
// the device. None of it is iOS.
using System;
using System.IO;
using System.Linq;

namespace Foundation
{
    /// <summary>
    /// Base of the native objects.
    /// </summary>
    public class NSObject
    {
    }

    /// <summary>
    /// Marks a field that holds its object weakly; a marker only here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class WeakAttribute : Attribute
    {
    }

    /// <summary>
    /// A set of objects, such as the touches of one event.
    /// </summary>
    public class NSSet : NSObject
    {
        private readonly NSObject[] objects;

        /// <summary>
        /// User's part: the set is made from the touches the user makes.
        /// </summary>
        public NSSet(params NSObject[] objects)
        {
            this.objects = objects;
        }

        public NSObject AnyObject => objects.FirstOrDefault();
    }

    public class NSError : NSObject
    {
    }

    /// <summary>
    /// A file url.
    /// </summary>
    public class NSUrl : NSObject
    {
        public NSUrl(string path, bool isDir)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public string Path { get; }
    }

    /// <summary>
    /// The app bundle: the folder of the running app.
    /// </summary>
    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();

        public string BundlePath => AppContext.BaseDirectory;

        /// <summary>
        /// The path of the bundle's file name.type, or null when there is no such file.
        /// </summary>
        public string PathForResource(string name, string type)
        {
            var path = System.IO.Path.Combine(BundlePath, name + "." + type);
            return File.Exists(path) ? path : null;
        }
    }
}
