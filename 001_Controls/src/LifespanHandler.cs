/*
 * Handles CefSharp browser lifespan events for a ButtonItem. Popup requests are cancelled and
 * their URL is opened in the owning page instead. A string from OnConsoleMessage is forwarded to
 * any registered listeners. Listeners live in a single multicast delegate, which is updated
 * without locks through compare-exchange loops.
 */
using System;
using CefSharp;

public sealed class LifeSpanHandler : ILifeSpanHandler
{
    /// <summary>
    /// This multicast delegate is null when no listener is registered.
    /// </summary>
    private Action<string> m_onSameDocumentPopup;
    private ButtonItem cefBrowser;

    public LifeSpanHandler(ButtonItem browser)
    {
        cefBrowser = browser;
    }

    public void AddMessageListener(Action<string> action)
    {
        Action<string> action2 = this.m_onSameDocumentPopup;
        Action<string> action3;
        // Each pass combines against a snapshot and swaps only if the field still holds that
        // snapshot. Otherwise it retries with the newer value, so concurrent adds and removes are
        // not lost.
        do
        {
            action3 = action2;
            Action<string> value = (Action<string>)System.Delegate.Combine(action3, action);
            action2 = System.Threading.Interlocked.CompareExchange<Action<string>>(ref this.m_onSameDocumentPopup, value, action3);
        }
        while (action2 != action3);
    }

    public void RemoveMessageListener(Action<string> action)
    {
        Action<string> action2 = this.m_onSameDocumentPopup;
        Action<string> action3;
        do
        {
            action3 = action2;
            // Delegate.Remove drops the last matching entry, and removing the only entry leaves
            // null.
            Action<string> value = (Action<string>)System.Delegate.Remove(action3, action);
            action2 = System.Threading.Interlocked.CompareExchange<Action<string>>(ref this.m_onSameDocumentPopup, value, action3);
        }
        while (action2 != action3);
    }

    public bool DoClose(IWebBrowser browser, IBrowser cefBrowser)
    {
        return true;
    }

    public void OnAfterCreated(IWebBrowser browser, IBrowser cefBrowser)
    {
    }

    public void OnBeforeClose(IWebBrowser browser, IBrowser cefBrowser)
    {
    }

    public bool OnConsoleMessage(IWebBrowser browser, string sourceUrl, string url, ref int x, ref int y, ref int width, ref int height)
    {
        // Listeners receive the url argument only when at least one is registered; true is
        // returned either way.
        if (this.m_onSameDocumentPopup != null)
        {
            this.m_onSameDocumentPopup(url);
        }
        return true;
    }

    public bool OnBeforePopup(IWebBrowser browser, IBrowser cefBrowser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
    {
        // Returning true with a null newBrowser cancels CefSharp's popup; the target URL goes to
        // OpenInPage instead.
        newBrowser = null;
        this.cefBrowser.OpenInPage(targetUrl);
        return true;
    }
}
