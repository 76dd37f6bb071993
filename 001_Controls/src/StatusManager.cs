/*
 * Talks to a separate printer-spooler helper over the local named pipe "SpoolerApp", turns its
 * replies into status text for a Windows Forms label, and manages where an external printing
 * program is installed and when it is started or closed. All state sits in public static fields
 * shared by every caller. WorkingFolder must be set through SetWorkingFolder before the file,
 * status and output-path methods run, and ResolveInstallPath must run before CopyHelperToLocal or
 * StartProcessIfNeeded, because both build paths from InstallPath. Every status request goes
 * through BatchPrint, which calls CommunicationWithPrinterSpooler and puts the request text in
 * front of the reply. Once the primary check finds the helper unresponsive, statusUnavailable
 * makes later primary checks return empty text until ResetStatusFlag clears it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Xaml;

public static class StatusManager
{
    /// <summary>
    /// Set by StartProcessIfNeeded to a file inside WorkingFolder, whether or not the program is
    /// launched.
    /// </summary>
    public static string OutputPath; 
    /// <summary>
    /// The label most recently passed to RefreshStatus or RefreshStatusLabel; both methods write
    /// the combined status text into it.
    /// </summary>
    static System.Windows.Forms.Label printLabel = null;   

    /// <summary>
    /// Read once, when the class is first touched. If LoadTranslations has not run by then,
    /// GetString finds no entry and this holds the digits "4279".
    /// </summary>
    public static string PrintPattern = LocalizationHelper.GetString(4279);
    public static bool AutoLaunch = false;
    public static bool AutoClose = false;
    public static bool UseProgramFilesInstall = false;
    public static bool ShowStatusAlways = false;
    public static bool ShowStatusOnStart = false;
    public static bool EnableLogging = false;
    public static bool EnableDiagnostics = false;
    public static int RetryCount = 5;
    public static int PollIntervalMs = 200;
    /// <summary>
    /// Multiplied by 1000 to give the pipe's connect timeout in milliseconds, so 1 allows one
    /// second.
    /// </summary>
    public static int PipeTimeoutSeconds = 1;
    public static string InstallPath = string.Empty;
    public static int InitialDelayMs = 1500;
    public static int ShortDelayMs = 1000;
    public static bool ShowWarnings = false;
    public static int LongDelayMs = 1500;
    public static int MediumDelayMs = 1000;
    public static int TickIntervalMs = 100;
    public static string WorkingFolder = string.Empty;
    public static bool ForceRefresh = false;
    /// <summary>
    /// Set by GetPrimaryStatus when neither probe gets past the waiting reply; cleared only by
    /// ResetStatusFlag.
    /// </summary>
    public static bool statusUnavailable = false;
    /// <summary>
    /// The pause after the label and combined requests, so 200 holds the caller for 200 ms after
    /// each of those exchanges.
    /// </summary>
    public static int PipeDelayMs = 200;

    public static string FindFirstValidFile()
    {
        string[] extensions = new string[] { @"SpoolerOutput", @"SpoolerOutput_", @"SpoolerOutput2_" };
        // Enumeration order is not fixed, so "first" means whichever matching file the file system
        // returns first.
        foreach (string fzb in System.IO.Directory.EnumerateFiles(WorkingFolder, @"SpoolerOutput??*.txt").Where(n => extensions.Any(e => n.Contains(e))))
        {
            if (!AppConfig.IsFileReady(fzb))
            {
                // Stops at the first file that is not ready instead of trying later ones, so the
                // method returns empty until that file is ready.
                break;
            }
            return fzb;
        }
        return string.Empty;
    }

    public static void ClearWorkingFiles()
    {
        try
        {
            bool yesDeleted = false;
            // Removes every file matching the same pattern FindFirstValidFile searches. An
            // exception, such as a missing folder or a locked file, ends the loop and is
            // swallowed, which leaves any remaining files in place.
            foreach (string fza in System.IO.Directory.EnumerateFiles(WorkingFolder, @"SpoolerOutput??*.txt"))
            {
                System.IO.File.Delete(fza);
                yesDeleted = true;
            }
            // The 10 ms pause happens only when at least one file was removed.
            if (yesDeleted) System.Threading.Thread.Sleep(10);
        }
        catch
        {
        }
    }

    public static void SetWorkingFolder(string directory)
    {
        // The field must be assigned first, because ClearWorkingFiles reads WorkingFolder rather
        // than taking a parameter.
        WorkingFolder = directory;
        AppConfig.CreateTriplePath(WorkingFolder);
        ClearWorkingFiles();
    }

    public static void CopyHelperToLocal()
    {
        string PEva10ConfigFileName = @"OutputConfigDevice.xml";
        string f1 = AppConfig.ExecutablePath + @"\Newsoft\PictureEva1.0.9.12\" + PEva10ConfigFileName;
        if (!System.IO.File.Exists(f1))
        {
            // Copies without overwrite, and only when the target is absent, so a local copy that
            // already exists is kept as it is.
            System.IO.File.Copy(InstallPath + PEva10ConfigFileName, f1);
        }
    }

    private static string GetPEva100912Path()
    {
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + @"\Newsoft\PictureEva1.0.9.12";
    }

    public static bool IsInstalledInProgramFiles()
    {
        return System.IO.File.Exists(GetPEva100912Path() + @"\Eva.exe");
    }

    public static void ResolveInstallPath()
    {
        InstallPath = AppConfig.FilesPath + @"Printer\";
        // When the Program Files copy is missing, the flag is switched off, so later readers see
        // the fallback path in use.
        if (UseProgramFilesInstall)
        {
            if (IsInstalledInProgramFiles())
            {
                InstallPath = GetPEva100912Path() + @"\";
            }
            else
            {
                UseProgramFilesInstall = false;
            }
        }
    }

    public static System.Diagnostics.Process FindRunningProcess()
    {
        System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("Eva");
        // Zero or several matching processes both give null.
        if (processes.Length == 1)
        {
            return processes[0];
        }
        return null;
    }

    public static void StartProcessIfNeeded()
    {
        OutputPath = WorkingFolder + @"\PEva10Print.txt";
        // The launch happens only when AutoLaunch is set, AppConfig.IsProgramOn(3, false) is true,
        // and FindRunningProcess returns null.
        if (AutoLaunch && AppConfig.IsProgramOn(3, false))
        {
            if (FindRunningProcess() == null) System.Diagnostics.Process.Start(InstallPath + @"Eva.exe");
        }
    }

    public static void KillRunningProcess()
    {
        if (AutoClose)
        {
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("Eva");
            // Closes the process only when exactly one is found; with several running, none is
            // killed.
            if (processes.Length == 1)
            {
                processes[0].Kill();
            }
        }
    }

    /// <summary>
    /// The folder's own name (the last part of the path) may hold only letters, digits, underscore
    /// and hyphen; an empty string passes.
    /// </summary>
    public static bool IsValidPath(string str)
    {
        System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9_-]*$");
        // The name is taken from the last path part. "C:\work\" ends in a separator, yields an
        // empty name and passes, while "C:\my work" yields "my work" and fails on the space.
        return rg.IsMatch(System.IO.Path.GetFileName(str));
    }

    public static bool ValidateWorkingFolder()
    {
        if (!StatusManager.IsValidPath(WorkingFolder))
        {
            MessageDialog.Display(LocalizationHelper.GetString(4275), false, false);
            return false;
        }
        // An unwritable folder shows a message but still returns true; only an invalid folder name
        // stops the callers.
        if (!AppConfig.CanWriteToFolder(WorkingFolder))
        {
            MessageDialog.Display(LocalizationHelper.GetString(4276), false, false);
        }
        return true;
    }

    public static void RefreshStatus(System.Windows.Forms.Label printLabel, bool FirstTime)
    {
        if (ValidateWorkingFolder())
        {
            // Stored before the text is built; the null check below guards against a null label
            // being passed in.
            StatusManager.printLabel = printLabel;
            StatusManager.ClearWorkingFiles();
            string statText = GetPrimaryStatus();
            statText += GetDefaultStatus();
            if (StatusManager.printLabel != null) StatusManager.printLabel.Text = statText;
        }
    }

    private static string BatchPrint(string s, int milliseconds)
    {
        string s2 = CommunicationWithPrinterSpooler(s, milliseconds);
        // When the reply contains either marker, the reply is dropped and a fixed table string
        // replaces it. Otherwise a reply of "ok" to "Printing" yields "Printing: ok".
        if (s2.Contains(@"a task with the given name already exists") || s2.Contains(StringTable.Get(-2080726587)))
        {
            return s + StringTable.Get(-2080726601);
        }
        return s + @": " + s2;
    }


    public static string GetDefaultStatus()
    {
        return BatchPrint(@"Printing", 0);
    }

    public static void ResetStatusFlag()
    {
        statusUnavailable = false;
        if (ShowStatusOnStart || ShowStatusAlways)
        {
            // Runs the check only for its side effect on statusUnavailable; the returned text is
            // discarded.
            GetPrimaryStatus();
        }
    }

    public static string GetPrimaryStatus()
    {
        string statText = string.Empty;
        if (!statusUnavailable)
        {
            // The check below works on the whole BatchPrint result, which starts with the request
            // text and is followed by the helper's reply.
            statText = BatchPrint(@"StatusCheck" + WorkingFolder, 10);
            if (statText.Contains("Waiting for response from the Printer Spooler"))
            {
                statText = BatchPrint("Displaying Printer Spooler", 10);
                if (statText.Contains("Waiting for response from the Printer Spooler"))
                {
                    // Two waiting replies in a row mark the helper unavailable, so later primary
                    // checks skip the pipe and return empty text.
                    statusUnavailable = true;
                    return StringTable.Get(-2080727007);
                }
            }
        }
        return statText;
    }

    private static string SendLabelRequest()
    {
        return BatchPrint(StringTable.Get(-2080727013), PipeDelayMs);
    }

    private static string SendCombinedFollowUp()
    {
        return BatchPrint(StringTable.Get(-2080726795), 0);
    }

    private static string SendLabelFollowUp()
    {
        return BatchPrint(StringTable.Get(-2080726801), 0);
    }

    private static string SendCombinedRequest()
    {
        return BatchPrint(StringTable.Get(-2080726844), PipeDelayMs);
    }

    public static void RefreshStatusLabel(System.Windows.Forms.Label printLabel)
    {
        if (ValidateWorkingFolder())
        {
            StatusManager.printLabel = printLabel;
            StatusManager.ClearWorkingFiles();
            string statText = GetPrimaryStatus();
            // This label path sends the label request and its follow-up, where RefreshStatus sends
            // the default "Printing" request instead.
            statText += SendLabelRequest();
            statText += SendLabelFollowUp();
            if (StatusManager.printLabel != null) StatusManager.printLabel.Text = statText;
        }
    }

    public static string GetCombinedStatus()
    {
        // The request is sent first and followed by a PipeDelayMs pause; the follow-up has no
        // pause.
        return SendCombinedRequest() + SendCombinedFollowUp();
    }

    private static string CommunicationWithPrinterSpooler(string s, int milliseconds)
    {
        string output = string.Empty;
        var pipeClient = new System.IO.Pipes.NamedPipeClientStream(".", "SpoolerApp", System.IO.Pipes.PipeDirection.InOut);
        try
        {
            // Throws if no server answers within the timeout, and the catch below then uses the
            // exception message as the reply.
            pipeClient.Connect(PipeTimeoutSeconds * 1000);

            System.IO.StreamReader sr = new System.IO.StreamReader(pipeClient);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(pipeClient);
            sw.WriteLine(@"message=" + s);
            sw.Flush();
            // Reads until the server closes its end, so the call blocks until the whole reply has
            // arrived.
            output = sr.ReadToEnd();
        }
        catch (System.Exception ex)
        {
            output = ex.Message;
            // The message also goes into LastError, so callers can tell a failure from a reply,
            // since both come back as plain text.
            LastError = ex.Message;
        }
        // The pause is taken after both success and failure.
        if (milliseconds > 0) System.Threading.Thread.Sleep(milliseconds);
        return output;
    }

    /// <summary>
    /// The message of the last failed exchange with the spooler helper; empty until one fails.
    /// </summary>
    public static string LastError = string.Empty;
}
