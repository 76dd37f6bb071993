using System;
using System.Collections.Generic;
using System.Text;
using CefSharp.Wpf;

/// <summary>
/// A web page on the screen (MenuView in the editor's files). Its RequestHandler lets only the
/// addresses its lists allow through, and its LifeSpanHandler opens popups in the same page.
/// </summary>
public class ButtonItem : BaseItem
{
    private readonly ChromiumWebBrowser browser = new ChromiumWebBrowser();
    private readonly bool interactive;
    private int codeToTriggerControlPanel;

    /// <summary>
    /// Addresses the page opens without the redirect checks (lower case, whole address).
    /// </summary>
    public string[] AllowedUrls;

    /// <summary>
    /// Addresses that count as a redirect to the control panel; with none, every address does.
    /// </summary>
    public string[] RedirectsUrls;
    public List<string> ExceptionUrls = new List<string>();
    public bool RefreshRedirectsList;
    public bool SkipOneRedirect;

    public ButtonItem() : this(true)
    {
    }

    /// <summary>
    /// An item made with interactive false (the second screen's) takes no presses outside the
    /// editor.
    /// </summary>
    public ButtonItem(bool interactive)
    {
        this.interactive = interactive;
        CardType = ElementKind.Queue;
        browser.RequestHandler = new RequestHandler(this);
        browser.LifeSpanHandler = new LifeSpanHandler(this);
        SetContent(browser);
    }

    public bool IsActive() => interactive;

    /// <summary>
    /// What a redirect does: 0 lets it through, 1 lets through only the first exception address,
    /// 2 blocks it.
    /// </summary>
    public int GetCodeToTriggerControlPanel() => codeToTriggerControlPanel;
    public string GetText() => GetValue();
    public void SetText(string url) => SetValue(url);

    /// <summary>
    /// The address shown.
    /// </summary>
    public override void SetValue(string url)
    {
        base.SetValue(url);
        browser.Address = GetValue();
    }

    /// <summary>
    /// A popup's address, opened in this page; the browser reports it off the window's thread.
    /// </summary>
    public void OpenInPage(string url) => Dispatcher.BeginInvoke(new Action(() => SetText(url)));

    public override string DescribeState()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(base.DescribeState());
        Line(text, "Url", GetValue());
        Line(text, "AllowedUrls", AllowedUrls == null ? string.Empty : string.Join("|", AllowedUrls));
        Line(text, "RedirectsUrls", RedirectsUrls == null ? string.Empty : string.Join("|", RedirectsUrls));
        Line(text, "ExceptionUrls", string.Join("|", ExceptionUrls));
        Line(text, "RefreshRedirects", RefreshRedirectsList);
        Line(text, "TriggerCode", codeToTriggerControlPanel);
        return text.ToString().TrimEnd();
    }

    public override void SetProperty(string name, string text)
    {
        switch (name)
        {
            case "Url": SetText(text); break;
            case "AllowedUrls": AllowedUrls = text == string.Empty ? null : text.ToLower().Split('|'); break;
            case "RedirectsUrls": RedirectsUrls = text == string.Empty ? null : text.ToLower().Split('|'); break;
            case "ExceptionUrls": ExceptionUrls = new List<string>(text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)); break;
            case "RefreshRedirects": RefreshRedirectsList = Convert.ToBoolean(text); break;
            case "TriggerCode": codeToTriggerControlPanel = Convert.ToInt32(text); break;
            default: base.SetProperty(name, text); break;
        }
    }
}
