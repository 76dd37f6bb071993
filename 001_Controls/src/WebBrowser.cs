/*
 * Decides, for the CefSharp browser belonging to one ButtonItem, which navigations go ahead, and
 * handles the app's localization. In RequestHandler, only OnBeforeBrowse holds logic; it may first
 * reload the item's redirect list, then checks the address against a fixed set of markers, the
 * item's allowed list, its redirect list and the item's own state. Every other callback returns a
 * fixed default. LocalizationHelper reads the chosen language code, parses that language's
 * flang.ini into a map from numeric ids to text, and builds a second map from translated words to
 * fixed tokens. It then writes translated text into Windows Forms and WPF control trees whose Tag
 * holds an id. LoadTranslations must run before GetString can return anything other than the id's
 * digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using System.Threading;
using System.IO;
using NReco.VideoConverter;
using Ionic.Zip;
using System.Security.Cryptography.X509Certificates;
using CefSharp;

public sealed class RequestHandler : CefSharp.IRequestHandler
{
    /// <summary>
    /// The item whose allowed list, redirect list, exception list and flags each navigation is
    /// checked against; OnBeforeBrowse also clears its SkipOneRedirect.
    /// </summary>
    private ButtonItem buttonItem;

    public RequestHandler(ButtonItem buttonItem)
    {
        this.buttonItem = buttonItem;
    }

    public bool GetAuthCredentials(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, bool flag, string s, int i, string s1, string s2, IAuthCallback iAuthCallback)
    {
        return false;
    }

    /// <summary>
    /// Null leaves every response unfiltered.
    /// </summary>
    public IResponseFilter GetResourceResponseFilter(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, IResponse iResponse)
    {
        return null;
    }

    public bool OnBeforeBrowse(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, bool flag)
    {
        // Refreshing here, before any check, means edits to redirections.ini take effect on the
        // next navigation.
        if (buttonItem.RefreshRedirectsList) AppConfig.WB.RefreshRedirectsList(buttonItem);

        // In CefSharp, returning true cancels the navigation, so an address containing none of the
        // three table strings is blocked outright.
        if (!iRequest.Url.Contains(StringTable.Get(-2080748598))
            && !iRequest.Url.Contains(StringTable.Get(-2080748616))
            && !iRequest.Url.Contains(StringTable.Get(-2080748633)))
            return true;

        // Allowed and redirect entries are compared by exact equality against the lower-cased
        // address, so list entries must be stored in lower case and match in full. An allowed
        // address opens without the redirect checks.
        string URL = iRequest.Url.ToLower();
        if (buttonItem.AllowedUrls != null)
        {
            for (int i = 0; i < buttonItem.AllowedUrls.Length; i++)
            {
                if (URL == buttonItem.AllowedUrls[i])
                {
                    return false;
                }
            }
        }
        // With no redirect list, every address counts as listed and goes through the checks below;
        // with a list, only an exact match does.
        bool IsContained = true;
        if (buttonItem.RedirectsUrls != null)
        {
            IsContained = false;
            for (int i = 0; i < buttonItem.RedirectsUrls.Length; i++)
            {
                if (URL == buttonItem.RedirectsUrls[i])
                {
                    IsContained = true;
                    break;
                }
            }
        }
        if (IsContained)
        {
            // While AppConfig.IsOnTheScene is set, a listed address always opens.
            if (AppConfig.IsOnTheScene)
            {
                return false;
            }
            if (buttonItem.SkipOneRedirect)
            {
                // The flag is consumed here, so it lets through only the next listed address.
                buttonItem.SkipOneRedirect = false;
                return false;
            }
            // The item's trigger code picks the outcome: 0 allows, 2 blocks, and 1 depends on the
            // exception list. Any other code falls through to the final return and allows.
            switch (buttonItem.GetCodeToTriggerControlPanel())
            {
                case 0:
                    return false;
                case 1:
                    if (buttonItem.ExceptionUrls.Count > 0)
                    {
                        // Unlike the list checks, this compares against the address as given, not
                        // lower-cased, and only the first exception entry is checked. An empty
                        // exception list breaks out and the navigation is allowed.
                        if (iRequest.Url.Contains(buttonItem.ExceptionUrls[0])) return false;
                        return true;
                    }
                    break;
                case 2:
                    return true;
            }
        }
        return false;
    }

    public CefReturnValue OnBeforeResourceLoad(
        IWebBrowser iWebBrowser,
        IBrowser iBrowser,
        IFrame iFrame,
        IRequest iRequest,
        IRequestCallback iRequestCallback)
    {
        // Lets each resource load go ahead immediately without holding the request.
        return CefReturnValue.Continue;
    }

    public bool OnCertificateError(IWebBrowser iWebBrowser, IBrowser iBrowser, CefErrorCode cefErrorCode, string arg3, ISslInfo iSslInfo, IRequestCallback IRequestCallback)
    {
        // In CefSharp, returning false here cancels the request when its certificate fails.
        return false;
    }

    public bool OnOpenUrlFromTab(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, string arg4, WindowOpenDisposition windowOpenDisposition, bool arg6)
    {
        return false;
    }

    public void OnPluginCrashed(IWebBrowser iWebBrowser, IBrowser iBrowser, string s)
    {
    }

    public bool OnProtocolExecution(IWebBrowser iWebBrowser, IBrowser iBrowser, string s)
    {
        return false;
    }

    public bool OnQuotaRequest(IWebBrowser iWebBrowser, IBrowser iBrowser, string s, long l, IRequestCallback iRequestCallback)
    {
        return false;
    }

    public void OnRenderProcessTerminated(IWebBrowser iWebBrowser, IBrowser iBrowser, CefTerminationStatus cefTerminationStatus)
    {
    }

    public void OnRenderViewReady(IWebBrowser iWebBrowser, IBrowser iBrowser)
    {
    }

    public void OnResourceLoadComplete(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, IResponse iResponse, UrlRequestStatus urlRequestStatus, long l)
    {
    }

    public void RewriteRequestUrl(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, ref string s)
    {
    }

    public void OnResourceRedirect(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, IResponse iResponse, ref string s)
    {
    }

    public bool OnResourceResponse(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, IResponse iResponse)
    {
        return false;
    }

    public bool OnSelectClientCertificate(IWebBrowser iWebBrowser, IBrowser iBrowser, bool arg3, string arg4, int arg5, X509Certificate2Collection x509Certificate2Collection, ISelectClientCertificateCallback iSelectClientCertificateCallback)
    {
        return false;
    }

    public bool AllowNavigation(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, bool arg4, bool arg5)
    {
        return false;
    }

    public bool ShouldBlockRequest(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest)
    {
        return false;
    }

    public bool AllowCookie(IWebBrowser iWebBrowser, IBrowser iBrowser, IFrame iFrame, IRequest iRequest, Cookie arg4)
    {
        return false;
    }
}

public static partial class LocalizationHelper
{
    /// <summary>
    /// Maps the translated text of each status word to its fixed token; Fill_dc_rc adds to it and
    /// nothing shown clears it.
    /// </summary>
    static Dictionary<string, string> dc_rc = new Dictionary<string, string>();        
    /// <summary>
    /// Maps a numeric text id to its translated text; LoadTranslations clears and refills it on
    /// each call.
    /// </summary>
    static Dictionary<int, string> dc_wr = new Dictionary<int, string>();
           
    /// <summary>
    /// Zero means no language pack; StartBackgroundWorker then copies and extracts nothing.
    /// </summary>
    public static int LanguageCode = 0;        

    public static string ResolveLanguageId(string s)
    {
        // Each name's position is added to 20026, so "resultsAgain" at index 2 gives
        // GetString(20028).
        string[] w = new string[] {"resultsOK", "resultsCancel", "resultsAgain","results","resultsPrintSingle" };
        s = s.ToLower();
        for (int i = 0; i < w.Length; i++)
        {
            if (s == w[i].ToLower())
            {
                // The comparison lower-cases both sides, so any casing of a listed name matches.
                return GetString(i + 20026);
            }
        }
        // An unknown name gets the same text as "resultsOK".
        return GetString(20026);
    }

    public static void SetLanguageCode(int LanguageCode)
    {
        LocalizationHelper.LanguageCode = LanguageCode;
        // Saves the code in SelectedLanguage.ini so that the next LoadTranslations reads it
        // instead of showing the mode dialog.
        File.WriteAllText(AppConfig.ExecutablePath + @"SelectedLanguage.ini", LanguageCode.ToString());
    }

    public static void StartBackgroundWorker()
    {
        // A redirections.ini already in ExtractFolder skips both the copy and the extraction.
        if (File.Exists(AppConfig.ExtractFolder + @"redirections.ini"))
        {                
            return;
        }
        if (LanguageCode == 0) return;
          
        if (File.Exists(AppConfig.MultiLang + @"redirections.ini"))
        {
            // The copy overwrites, so it runs before the thread starts and is in place whether or
            // not extraction succeeds.
            File.Copy(AppConfig.MultiLang + @"redirections.ini", AppConfig.ExtractFolder + @"redirections.ini", true);
        }
        Thread thread = new Thread(() => ExtractZipToTemp());
        thread.Start();           
        // The loading form is built on the calling thread while ExtractZipToTemp runs on its own
        // thread.
        new LoadingForm(GetString(19997));   
    }

    private static void Fill_dc_rc()
    {
        // Dictionary.Add throws on a repeated key, so every translated text here must be distinct
        // and must differ from the literal "presentation" key added below.
        dc_rc.Add(GetString(11000), "starting");
        dc_rc.Add(GetString(11001), "live");
        dc_rc.Add(GetString(11002), "ended");
        dc_rc.Add(GetString(11003), "error");
        dc_rc.Add(GetString(11004), "take");
        dc_rc.Add(GetString(11005), "retake");
        dc_rc.Add(GetString(11006), "again");
        dc_rc.Add(GetString(11007), "start");
        dc_rc.Add(GetString(11008), "continue");
        dc_rc.Add(GetString(11009), "connected");
        dc_rc.Add(GetString(11010), "connection");
        dc_rc.Add(GetString(11011), "canceled");
        dc_rc.Add(GetString(11012), "cancel");
        dc_rc.Add(GetString(11013), "accept");
        dc_rc.Add(GetString(11014), "refuse");
        dc_rc.Add(GetString(11015), "settings");            
        dc_rc.Add(GetString(11016), "print");            
        dc_rc.Add(GetString(11017), "share");          
        dc_rc.Add(GetString(11018), "index");           
        dc_rc.Add(GetString(11019), "opening");
        dc_rc.Add(GetString(11020), "close");
        dc_rc.Add(GetString(11021), "review");
        dc_rc.Add(GetString(11022), "capture");
        dc_rc.Add(GetString(11023), "recording");
        dc_rc.Add(GetString(11024), "previous");
        dc_rc.Add(GetString(11025), "reopen");
        dc_rc.Add(GetString(11026), "upload");
        dc_rc.Add(GetString(11027), "uploading");
        dc_rc.Add(GetString(11028), "processing");
        dc_rc.Add(GetString(11029), "presentation");
        dc_rc.Add(GetString(11030), "presentationPublish");
        // This key is a literal rather than translated text, so it maps to itself in every
        // language.
        dc_rc.Add("presentation", "presentation");
        dc_rc.Add(GetString(11031), "presentationEditing");
        dc_rc.Add(GetString(11032), "presentationEditCanceled");
        dc_rc.Add(GetString(11033), "presentationSelectCover");
        dc_rc.Add(GetString(11034), "presentationCoverCanceled");            
        dc_rc.Add(GetString(11035), "authorize");
        dc_rc.Add(GetString(11036), "print-result-ok");
        dc_rc.Add(GetString(11037), "print-result-cancel");            
        dc_rc.Add(GetString(11038), "sync");
        dc_rc.Add(GetString(11039), "authorized");
        dc_rc.Add(GetString(11040), "unauthorized");
        dc_rc.Add(GetString(11041), "cancel-authorize");
        dc_rc.Add(GetString(11042), "sync-error");
        dc_rc.Add(GetString(11043), "sync-publish");
        dc_rc.Add(GetString(11044), "publish-ok");
        dc_rc.Add(GetString(11045), "publish-cancel");
        dc_rc.Add(GetString(11046), "publish-error");
    }

    public static string FindKeyByValue(string s)
    {
        // Searches linearly and returns the first key whose token matches; an unknown token is
        // returned as it was given.
        foreach(KeyValuePair<string, string> kvp in dc_rc)
        {
            if (kvp.Value == s) return kvp.Key;
        }
        return s;
    }              

    public static string GetTranslation(string s)
    {
        string value = string.Empty;
        // Turns translated text into its token; text with no entry is returned unchanged.
        if (dc_rc.TryGetValue(s, out value))
        {
            return value;
        }
        return s;
    }        

    public static void LoadTranslations()
    {
        if (File.Exists(AppConfig.ExecutablePath + @"SelectedLanguage.ini"))
        {
            // Convert.ToInt32 accepts surrounding whitespace but throws on any other text in the
            // file.
            LanguageCode = Convert.ToInt32(File.ReadAllText(AppConfig.ExecutablePath + @"SelectedLanguage.ini"));
        }
        else
        {
            ModeSelectionForm sl = new ModeSelectionForm();
            sl.ShowDialog();
        }            

        string fx = AppConfig.FilesPath + @"Language_" + LanguageCode.ToString() + @"\flang.ini";
        int cd = 0;
        string frase = string.Empty;
        // Cleared before parsing, so no text from an earlier language survives a reload.
        dc_wr.Clear();
        if (File.Exists(fx))
        {
            using (StreamReader f = File.OpenText(fx))
            {
                string curString;
                while ((curString = f.ReadLine()) != null)
                {
                    // A line starting with "#" closes the pending entry and is itself ignored.
                    if (AppConfig.Left(curString, 1) == "#")
                    {
                        if (cd > 0)
                        {
                            // An entry is stored only when a later "#" or "§" line closes it, so
                            // an entry followed by nothing else in the file is not stored. A
                            // repeated id makes Add throw.
                            dc_wr.Add(cd, frase);
                            cd = 0;
                        }                        
                    }
                    else if (AppConfig.Left(curString, 1) == "§")
                    {
                        if (cd > 0)
                        {
                            dc_wr.Add(cd, frase);
                            cd = 0;
                        }
                        curString = AppConfig.Right(curString, 1);
                        // The split yields at most two parts, so any further separators remain
                        // part of the text.
                        string[] dv = curString.Split(AppConfig.colon, 2);
                        cd = Convert.ToInt32(dv[0]);
                        frase = dv[1];
                    }
                    else
                    {
                        // The verbatim @"\n" adds a backslash and an n, not a line break: "Hello"
                        // followed by the line "world" becomes Hello\nworld. Lines before the
                        // first "§" entry are dropped.
                        if(cd>0) frase = frase + @"\n" + curString;
                    }                
                }
            }
        }            
        // Runs after parsing, so the keys in dc_rc are texts from the language just loaded.
        Fill_dc_rc();
    }

    public static string GetString(int i)
    {
        string j;
        // A missing id falls back to its digits, so GetString(4279) gives "4279" when there is no
        // entry.
        if (!dc_wr.TryGetValue(i, out j)) j = i.ToString();
        return j;
    }
    
    private static void AssignRedirects(Control c)
    {
        // Only a Tag that reads as a number and is above zero replaces the control's Text; any
        // other Tag leaves it untouched.
        if (Microsoft.VisualBasic.Information.IsNumeric(c.Tag))
        {
            int i = Convert.ToInt32(c.Tag);
            if (i > 0)
            {
                c.Text = GetString(i);
            }
        }
    }

    public static void TranslateControlTree(Control c)
    {
        // Translates the parent before its children, walking depth-first through the whole
        // Controls tree.
        AssignRedirects(c);
        foreach (Control d in c.Controls)
        {
            TranslateControlTree(d);
        }
    }

    public static void TranslateVisualTree(System.Windows.FrameworkElement c)
    {
        // Starts with the children of c; c itself is never translated.
        for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(c); i++)
        {
            // The cast throws if a child in the visual tree is not a FrameworkElement.
            var v = (System.Windows.FrameworkElement)System.Windows.Media.VisualTreeHelper.GetChild(c, i);
            // A null Tag converts to 0 and is skipped, while a Tag holding non-numeric text makes
            // Convert.ToInt32 throw.
            int rid = Convert.ToInt32(v.Tag);
            if (rid > 0)
            {                    
                string refString = GetString(rid);
                // CheckBox and RadioButton are ToggleButton subclasses, so they are matched before
                // the ToggleButton branch. Expander receives the text as its Header, and any other
                // element type is left unchanged.
                if (v is System.Windows.Controls.Button)
                {
                    ((System.Windows.Controls.Button)v).Content = refString;
                }
                else if (v is System.Windows.Controls.Label)
                {
                    ((System.Windows.Controls.Label)v).Content = refString;
                }
                else if (v is System.Windows.Controls.CheckBox)
                {
                    ((System.Windows.Controls.CheckBox)v).Content = refString;
                }
                else if (v is System.Windows.Controls.RadioButton)
                {
                    ((System.Windows.Controls.RadioButton)v).Content = refString;
                }
                else if (v is System.Windows.Controls.Expander)
                {
                    ((System.Windows.Controls.Expander)v).Header = refString;
                }
                else if (v is System.Windows.Controls.Primitives.ToggleButton)
                {
                    ((System.Windows.Controls.Primitives.ToggleButton)v).Content = refString;
                }                                     
            }
            // Recurses into every child, tagged or not, so nested elements are reached at any
            // depth.
            TranslateVisualTree(v);
        }
    }       
}
