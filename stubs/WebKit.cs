// Stand-in for iOS's WebKit web view, so that the library runs off the device. None of it is iOS:
// no page is rendered and no script is run; the scripts are kept in order.
using System.Collections.Generic;
using System.IO;
using CoreGraphics;
using Foundation;
using UIKit;

namespace WebKit
{
    public delegate void WKJavascriptEvaluationResult(NSObject result, NSError error);

    public class WKWebViewConfiguration : NSObject
    {
    }

    public class WKNavigation : NSObject
    {
    }

    public class WKNavigationDelegate : NSObject
    {
        public virtual void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
        }
    }

    public class WKWebView : UIView
    {
        public WKWebView(CGRect frame, WKWebViewConfiguration configuration) : base(frame)
        {
        }

        public UIScrollView ScrollView { get; } = new UIScrollView();
        public WKNavigationDelegate NavigationDelegate { get; set; }

        /// <summary>
        /// The url of the last load.
        /// </summary>
        public NSUrl Url { get; private set; }

        /// <summary>
        /// Every script evaluated, in order.
        /// </summary>
        public List<string> EvaluatedScripts { get; } = new List<string>();

        /// <summary>
        /// Loads the file; when it exists, the load finishes and the navigation delegate hears it.
        /// </summary>
        public WKNavigation LoadFileUrl(NSUrl url, NSUrl readAccessUrl)
        {
            Url = url;
            var navigation = new WKNavigation();
            if (File.Exists(url.Path))
            {
                NavigationDelegate?.DidFinishNavigation(this, navigation);
            }
            return navigation;
        }

        public void EvaluateJavaScript(string javascript, WKJavascriptEvaluationResult completionHandler)
        {
            EvaluatedScripts.Add(javascript);
            completionHandler?.Invoke(null, null);
        }
    }
}
