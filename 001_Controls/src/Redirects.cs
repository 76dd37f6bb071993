using System.Windows.Forms;
using NReco.VideoConverter;
using Ionic.Zip;
using System.Security.Cryptography.X509Certificates;
using CefSharp;

/// <summary>
/// The kiosk browser's redirect list (AppConfig.WB). A browser item that asks for it
/// (RefreshRedirectsList) takes its redirect addresses afresh from redirections.ini before each
/// navigation: the file the chosen language's pack brings into ExtractFolder
/// (LocalizationHelper.StartBackgroundWorker), one address a line. Without the file the item keeps
/// its own list.
/// </summary>
public sealed class Redirects
{
    public void RefreshRedirectsList(ButtonItem browser)
    {
        string file = AppConfig.ExtractFolder + @"redirections.ini";
        if (!System.IO.File.Exists(file))
            return;
        // RequestHandler compares whole lower-case addresses, so the entries are stored that way.
        System.Collections.Generic.List<string> urls = new System.Collections.Generic.List<string>();
        foreach (string line in System.IO.File.ReadAllLines(file))
            if (line.Trim() != string.Empty)
                urls.Add(line.Trim().ToLower());
        browser.RedirectsUrls = urls.ToArray();
    }
}
