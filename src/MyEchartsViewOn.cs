/*
 * Shows a chart inside a WKWebView that loads a bundled HTML page and passes it a chart option
 * JSON through JavaScript. The JSON is stored when given and is sent again each time a navigation
 * finishes, so it still reaches the page when it arrives before the page has loaded, or after a
 * reload.
 */
using Foundation;
using System;
using WebKit;
using CoreGraphics;

namespace Shared
{
    public class MyEchartsViewOn : View
    {
        private WKWebView wkWebView;
        private string htmlPathName = "echarts";
        public string HtmlPathName
        {
            get => htmlPathName;
            set
            {
                htmlPathName = value;
                LoadFileUrl();
            }
        }
        public MyEchartsViewOn()
        {
            // A 10x10 placeholder frame, so the web view can be created before any size is set.
            var rect = new CGRect(X, Y, 10, 10);
            WKWebViewConfiguration config = new WKWebViewConfiguration();
            wkWebView = new WKWebView(rect, config);

            uiView = wkWebView;

            wkWebView.ScrollView.Bounces = false;
            wkWebView.ScrollView.ScrollEnabled = false;
            wkWebView.NavigationDelegate = new OnWKNavigationDelegate(this);
            // The initial page is always "echartsNew". htmlPathName is used only when HtmlPathName
            // is set or LoadFileUrl is called.
            NSUrl url = new NSUrl(NSBundle.MainBundle.PathForResource("echartsNew", "html"), false);
            wkWebView.LoadFileUrl(url, url);
        }
        private string optionJsonString;
        public void ShowWithOptionJsonString(string jsonString)
        {
            // The JSON is kept so that DidFinishNavigation can pass it again after a load.
            optionJsonString = jsonString;
            EvaluateJavascript();
        }
        public void LoadFileUrl()
        {
            NSUrl url = new NSUrl(NSBundle.MainBundle.PathForResource(htmlPathName, "html"), false);
            wkWebView.LoadFileUrl(url, url);
        }
        public class OnWKNavigationDelegate : WKNavigationDelegate
        {
            [Weak]
            private MyEchartsViewOn _MyEchartsViewOn;

            public OnWKNavigationDelegate(MyEchartsViewOn view)
            {
                _MyEchartsViewOn = view;
            }
            public override void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
            {
                Console.WriteLine("WKWebView DidFinishNavigation");
                // Re-sends the stored option each time a page finishes loading.
                _MyEchartsViewOn.EvaluateJavascript();
            }
        }

        public void EvaluateJavascript()
        {
            //JS交互
            var completionHandler = new WKJavascriptEvaluationResult((result, err) =>
            {
                if (err != null)
                {
                    RENVETOUtils.WriteLine("EvaluateJavascript:" + err);
                }
                if (result != null)
                {
                    RENVETOUtils.WriteLine("EvaluateJavascript:" + result);
                }
            });
            // The JSON is pasted directly as the call argument, so it must be a valid JavaScript
            // expression. When nothing is stored, the call becomes loadEcharts().
            wkWebView.EvaluateJavaScript("loadEcharts(" + optionJsonString + ")", completionHandler);
        }
    }
}
