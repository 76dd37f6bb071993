using System.IO;
using System.Threading;
using Ionic.Zip;

public static partial class LocalizationHelper
{
    /// <summary>
    /// The translated text for an internal keyword (the reverse of GetTranslation); the keyword
    /// itself when it has none.
    /// </summary>
    public static string Translate(string s)
    {
        return FindKeyByValue(s);
    }

    /// <summary>
    /// Unpacks the chosen language's archive (Language_N.zip in MultiLang) into ExtractFolder,
    /// replacing older copies, then clears AppConfig.LoadingFormShown so the loading form closes. It first waits
    /// (at most ten seconds) for that form to raise the flag, so the form is never left open.
    /// </summary>
    public static void ExtractZipToTemp()
    {
        string archive = AppConfig.MultiLang + @"Language_" + LanguageCode.ToString() + @".zip";
        try
        {
            if (File.Exists(archive))
            {
                using (ZipFile zip = ZipFile.Read(archive))
                {
                    zip.ExtractAll(AppConfig.ExtractFolder, ExtractExistingFileAction.OverwriteSilently);
                }
            }
        }
        catch (System.Exception ex)
        {
            AppConfig.WriteLog(0, 1, archive + ": " + ex.Message);
        }
        SpinWait.SpinUntil(() => AppConfig.LoadingFormShown, 10000);
        AppConfig.LoadingFormShown = false;
    }
}
