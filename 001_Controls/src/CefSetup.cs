/*
 * Builds Chromium (CEF) settings from a comma-separated switch file, copying a default file into
 * place when it is missing, then initializes CEF once per process; Shutdown ends it.
 */
using System;
using System.IO;
using System.Windows;
using CefSharp;
using CefSharp.Wpf;

public static class CefSetup
{
  public static CefSettings BrowserSettings;
  public static bool isInitialized;

  public static void Initialize()
  {
    if (CefSetup.isInitialized)
      return;
    // The flag is set before any work, so a later call returns at once even if this call threw
    // part way.
    CefSetup.isInitialized = true;
    CefSetup.BrowserSettings = new CefSettings();
    string path = StringTable.Get(-2080724469);
    string path2 = AppConfig.azq + path;
    if (!File.Exists(path2))
      File.Copy(AppConfig.aws + path, path2);
    string[] strArray = File.ReadAllLines(path2);
    for (int index = 0; index < strArray.Length; ++index)
    {
      try
      {
        string[] strArray2 = strArray[index].Split(',');
        CefSetup.BrowserSettings.CefCommandLineArgs.Add(strArray2[0], strArray2[1]);
      }
      catch
      {
      }
    }
    Cef.Initialize(CefSetup.BrowserSettings);
  }

  public static void Shutdown()
  {
    Cef.Shutdown();
  }
}
