/*
 * Entry point that quits if another process with this assembly's name is running. It then runs the
 * AppConfig and translation setup in a fixed order and records a first argument that names an
 * existing file. Last, it opens MainForm.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        AppConfig.ProgramName = Assembly.GetExecutingAssembly().GetName().Name;
        // The count includes this process, so more than one means another copy is running.
        if ((from x in Process.GetProcesses()
             where x.ProcessName == AppConfig.ProgramName
             select x).Count() > 1)
        {
            return;
        }
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(defaultValue: false);
        AppConfig.InitializePaths();
        LocalizationHelper.LoadTranslations();
        AppConfig.InitializeFolders();
        AppConfig.bnu();
        AppConfig.bnv();
        AppConfig.LoadSettings2();
        AppConfig.CheckTempFolder();
        AppConfig.fzi(AppConfig.ayt);
        if (args.Count() > 0 && File.Exists(args[0]))
        {
            AppConfig.awv = true;
            AppConfig.DefaultEventFile = args[0];
        }
        // MainForm runs when auto-start is off or StartProcessIfAbsent returns false.
        if (!ProcessGuard.AutoStartEnabled || !ProcessGuard.StartProcessIfAbsent())
        {
            Application.Run(new MainForm());
        }
    }
}
