// Stand-in for CefSharp and CefSharp.Wpf (the Chromium embedded browser; not served by any package
// registry here). An embedded browser is a renderer, so this is a plain stand-in written from the
// project's calls (CefSetup.cs, WebBrowser.cs RequestHandler, LifespanHandler.cs, ButtonItem.cs): the handler interfaces
// hold exactly the callbacks those classes define, and Cef starts and stops nothing.
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace CefSharp
{
    public interface IWebBrowser { }
    public interface IBrowser { }
    public interface IFrame { }
    public interface IRequest { string Url { get; } }
    public interface IResponse { }
    public interface IResponseFilter { }
    public interface IAuthCallback { }
    public interface IRequestCallback { }
    public interface ISslInfo { }
    public interface ISelectClientCertificateCallback { }
    public interface IPopupFeatures { }
    public interface IWindowInfo { }
    public interface IBrowserSettings { }

    public sealed class Cookie { }

    public enum CefReturnValue { Continue }
    public enum CefErrorCode { }
    public enum CefTerminationStatus { }
    public enum UrlRequestStatus { }
    public enum WindowOpenDisposition { }

    /// <summary>Callbacks about requests, as RequestHandler (WebBrowser.cs) answers them.</summary>
    public interface IRequestHandler
    {
        bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
        IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect);
        CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
        bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
        bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture);
        void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath);
        bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url);
        bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback);
        void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status);
        void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser);
        void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);
        void RewriteRequestUrl(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, ref string newUrl);
        void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        bool OnSelectClientCertificate(IWebBrowser browserControl, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback);
        bool AllowNavigation(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect, bool userGesture);
        bool ShouldBlockRequest(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request);
        bool AllowCookie(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, Cookie cookie);
    }

    /// <summary>Callbacks about browser windows and popups, as LifeSpanHandler (LifespanHandler.cs) answers them.</summary>
    public interface ILifeSpanHandler
    {
        bool DoClose(IWebBrowser browserControl, IBrowser browser);
        void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);
        void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);
        bool OnConsoleMessage(IWebBrowser browserControl, string message, string source, ref int x, ref int y, ref int width, ref int height);
        bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    public class CefSettings
    {
        /// <summary>Chromium command-line switches, name to value.</summary>
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    /// <summary>Start and end of the browser engine; here there is none to start.</summary>
    public static class Cef
    {
        public static bool Initialize(CefSettings settings) => true;

        public static void Shutdown() { }
    }
}

namespace CefSharp.Wpf
{
    /// <summary>The browser control that ButtonItem (001_Controls/src/Items/ButtonItem.cs) shows: it keeps the
    /// address and the two handlers and draws nothing.</summary>
    public class ChromiumWebBrowser : System.Windows.Controls.Control, IWebBrowser
    {
        public string Address { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
    }
}
