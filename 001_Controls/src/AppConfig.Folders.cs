/*
 * Sets up the program's folder and file paths at start-up, reports on the files in the recording
 * folder, checks whether a recording can start, and sizes and copies images. InitializePaths sets
 * aws, azq and azp. InitializeFolders then derives nearly every other path from aws, azq, the temp
 * folder and the system's special folders, so it has to run after InitializePaths. The working
 * folder comes from azn through GetWorkingFilePath, which the counting, size and report methods
 * each call again rather than caching. PrepareRecording chains UpdateRootMatch, the folder checks,
 * fxu, Steps and the device checks, and it shows an error through ShowErrorForCode at the first
 * check that fails. ReadImageSize hands its result through the shared ImageWidth and ImageHeight
 * fields, which its callers read straight afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Imaging;

public static partial class AppConfig
{
    /// <summary>
    /// Joins bbv[0] through bbv[8] with StepFieldSeparator between each pair and stores the result in Steps at index
    /// axf. bbv must hold at least nine entries, and that index must already exist in Steps.
    /// </summary>
    public static void BuildArgumentString()
    {
        // Seeding with bbv[0] means the separator goes only between fields: nine fields a to i
        // give a, separator, b and so on up to i, with eight separators in all.
        Steps[axf] = bbv[0];
        // The bound of 9 is fixed, so entries past bbv[8] are never read, even if bbv holds more.
        for (int i = 1; i < 9; i++)
        {
            Steps[axf] = Steps[axf] + StepFieldSeparator + bbv[i];
        }
    }

    /// <summary>
    /// Maps every Card value from 0 to 22 except 7, plus 0x63 (99), to a localized string. String
    /// ids 930 to 952 are all used, but not in value order: 3 maps to 944, 0x11 to 938 and 99 to
    /// 930.
    /// </summary>
    public static string GetStatusText(Card card)
    {
        switch (card)
        {
            case (Card)0:
                return LocalizationHelper.GetString(931);

            case (Card)1:
                return LocalizationHelper.GetString(932);

            case (Card)2:
                return LocalizationHelper.GetString(933);

            case (Card)4:
                return LocalizationHelper.GetString(934);

            case (Card)11:
                return LocalizationHelper.GetString(935);

            case (Card)0x15:
                return LocalizationHelper.GetString(936);

            case (Card)0x16:
                return LocalizationHelper.GetString(937);

            case (Card)0x11:
                return LocalizationHelper.GetString(938);

            case (Card)5:
                return LocalizationHelper.GetString(939);

            case (Card)6:
                return LocalizationHelper.GetString(940);

            case (Card)8:
                return LocalizationHelper.GetString(941);

            case (Card)9:
                return LocalizationHelper.GetString(942);

            case (Card)10:
                return LocalizationHelper.GetString(943);

            case (Card)3:
                return LocalizationHelper.GetString(944);

            case (Card)12:
                return LocalizationHelper.GetString(945);

            case (Card)13:
                return LocalizationHelper.GetString(946);

            case (Card)14:
                return LocalizationHelper.GetString(947);

            case (Card)15:
                return LocalizationHelper.GetString(948);

            case (Card)0x10:
                return LocalizationHelper.GetString(949);

            case (Card)0x12:
                return LocalizationHelper.GetString(950);

            case (Card)0x13:
                return LocalizationHelper.GetString(951);

            case (Card)20:
                return LocalizationHelper.GetString(952);

            case (Card)0x63:
                return LocalizationHelper.GetString(930);
        }
        // Reached for any Card value that has no case above, such as 7 or 23, so callers get empty
        // text rather than an exception.
        return string.Empty;
    }

    /// <summary>
    /// The five mode tests are mutually exclusive. Each one needs exactly one flag set among bii,
    /// big, ActivityDEnabled, ActivityEEnabled and bil. When none or several of them are set, no mode is active.
    /// </summary>
    public static bool IsAnyModeActive()
    {
        // Because the five tests exclude each other, at most one of them can be true. After
        // ResetDefaults, big and bii are both true, so every test fails and this returns false
        // until one of those two flags is cleared.
        return ((((IsModeOne() || IsModeTwo()) || IsModeThree()) || IsModeFour()) || IsModeFive());
    }

    /// <summary>
    /// Mode one holds when big is the only one of the five flags set. In the same way, two holds
    /// for bii alone, three for ActivityDEnabled alone, four for ActivityEEnabled alone and five
    /// for bil alone.
    /// </summary>
    public static bool IsModeOne()
    {
        return (((!bii && big) && (!ActivityDEnabled && !ActivityEEnabled)) && !bil);
    }

    public static bool IsModeTwo()
    {
        return (((bii && !big) && (!ActivityDEnabled && !ActivityEEnabled)) && !bil);
    }

    public static bool IsModeThree()
    {
        return (((!bii && !big) && (ActivityDEnabled && !ActivityEEnabled)) && !bil);
    }

    public static bool IsModeFour()
    {
        return (((!bii && !big) && (!ActivityDEnabled && ActivityEEnabled)) && !bil);
    }

    public static bool IsModeFive()
    {
        return (((!bii && !big) && (!ActivityDEnabled && !ActivityEEnabled)) && bil);
    }

    /// <summary>
    /// Builds the path from azn. When bhx is set, it adds either the current language or the file
    /// name of DefaultEventFile, without its extension, as a subfolder. The folder is created if File.Exists
    /// reports nothing there. File.Exists is false for a directory, so bmt is called every time.
    /// </summary>
    public static string GetWorkingFilePath()
    {
        // The path is rebuilt from azn, bhx and CurrentLanguage on every call, so a change to any
        // of them shows up in the next count or report.
        string file = azn;
        if (bhx)
        {
            // CurrentLanguage takes precedence, and the event file name is used only when it is
            // exactly empty. A null CurrentLanguage is not equal to string.Empty, so it takes this
            // branch, and the null adds nothing before the StringTable suffix.
            if (CurrentLanguage != string.Empty)
            {
                file = file + CurrentLanguage + StringTable.Get(-2080723137);
            }
            else
            {
                file = file + Path.GetFileNameWithoutExtension(DefaultEventFile) + StringTable.Get(-2080723137);
            }
        }
        if (!File.Exists(file))
        {
            bmt(file);
        }
        return file;
    }

    /// <summary>
    /// Only assigns azn and does not call UpdateRootMatch. RecordingFolderOnDefaultRoot therefore
    /// keeps its old value until PrepareRecording recomputes it.
    /// </summary>
    public static void SetBaseFolder(string folder)
    {
        azn = folder;
    }

    /// <summary>
    /// The three counters differ only in the search pattern given to GetFiles, and none of them
    /// searches subfolders. CountTempFiles puts a localized string (id 871) into its pattern, so
    /// the files it matches can change with the UI language.
    /// </summary>
    public static int CountMainFiles()
    {
        return GetFiles(GetWorkingFilePath(), StringTable.Get(-2080722269), SearchOption.TopDirectoryOnly, 0).Length;
    }

    public static int CountAltFiles()
    {
        return GetFiles(GetWorkingFilePath(), StringTable.Get(-2080722303), SearchOption.TopDirectoryOnly, 0).Length;
    }

    public static int CountTempFiles()
    {
        return GetFiles(GetWorkingFilePath(), StringTable.Get(-2080723145) + LocalizationHelper.GetString(871) + StringTable.Get(-2080731777), SearchOption.TopDirectoryOnly, 0).Length;
    }

    /// <summary>
    /// Formats fxu(azn), the same value that PrepareRecording compares with 5. It reads azn
    /// directly, not the working folder that GetWorkingFilePath may extend with a subfolder.
    /// </summary>
    public static string GetFolderSizeText()
    {
        return (string.Format(StringTable.Get(-2080731797), fxu(azn)) + StringTable.Get(-2080731815));
    }

    /// <summary>
    /// Adds the byte lengths of the files matched by the same patterns as CountMainFiles and
    /// CountAltFiles, then divides by 1,000,000,000, so 2,500,000,000 bytes is passed to the format
    /// as 2.5.
    /// </summary>
    public static string GetTotalSizeText()
    {
        double num = 0.0;
        foreach (string file in GetFiles(GetWorkingFilePath(), StringTable.Get(-2080722269), SearchOption.TopDirectoryOnly, 0))
        {
            FileInfo finfo = new FileInfo(file);
            num += finfo.Length;
        }
        foreach (string file in GetFiles(GetWorkingFilePath(), StringTable.Get(-2080722303), SearchOption.TopDirectoryOnly, 0))
        {
            FileInfo finfo = new FileInfo(file);
            num += finfo.Length;
        }
        return (string.Format(StringTable.Get(-2080731837), num / 1000000000.0) + StringTable.Get(-2080731815));
    }

    /// <summary>
    /// When the working folder is missing, returns only localized string 872. Otherwise it builds
    /// five lines, each one a localized label, a StringTable joiner and a value.
    /// </summary>
    public static string GetStorageReport()
    {
        if (!Directory.Exists(GetWorkingFilePath()))
        {
            return LocalizationHelper.GetString(872);
        }
        double num = 0.0;
        // This sum uses a different pattern from the one CountMainFiles counts, while the second
        // loop uses the same pattern as CountAltFiles. The size line can therefore cover other
        // files than the count lines above it.
        foreach (string file in GetFiles(GetWorkingFilePath(), StringTable.Get(-2080731854), SearchOption.TopDirectoryOnly, 0))
        {
            FileInfo finfo = new FileInfo(file);
            num += finfo.Length;
        }
        foreach (string file in GetFiles(GetWorkingFilePath(), StringTable.Get(-2080722303), SearchOption.TopDirectoryOnly, 0))
        {
            FileInfo finfo = new FileInfo(file);
            num += finfo.Length;
        }
        // Each counter and GetFolderSizeText runs its own folder scan, while the gigabyte figure
        // reuses num from the two loops above.
        return (LocalizationHelper.GetString(873) + StringTable.Get(-2080723596) + CountMainFiles() + StringTable.Get(-2080731868)
            + LocalizationHelper.GetString(874) + StringTable.Get(-2080723596) + CountAltFiles() + StringTable.Get(-2080731868)
            + LocalizationHelper.GetString(875) + StringTable.Get(-2080723596) + CountTempFiles() + StringTable.Get(-2080731868)
            + LocalizationHelper.GetString(876) + StringTable.Get(-2080723596) + string.Format(StringTable.Get(-2080731837), num / 1000000000.0) + StringTable.Get(-2080731858)
            + LocalizationHelper.GetString(877) + StringTable.Get(-2080723596) + GetFolderSizeText());
    }

    /// <summary>
    /// RecordingFolderOnDefaultRoot is set to true when azn is the same as DefaultRecordingFolder, or when both are on the same drive root. It
    /// is never set back to false here, so a true value stays until some other code clears it.
    /// </summary>
    public static void UpdateRootMatch()
    {
        // The string comparison is exact and case-sensitive. Paths that differ only in case or in
        // a trailing character fall through to the root comparison below.
        if (DefaultRecordingFolder == azn)
        {
            RecordingFolderOnDefaultRoot = true;
        }
        else
        {
            // An empty or null azn falls back to DefaultRecordingFolder. Without this, DirectoryInfo would throw on
            // the empty path.
            if ((azn == null) || (azn == string.Empty))
            {
                // This changes azn itself, so later GetWorkingFilePath calls also build on
                // DefaultRecordingFolder.
                azn = DefaultRecordingFolder;
            }
            DirectoryInfo rightDirectory = new DirectoryInfo(DefaultRecordingFolder);
            DirectoryInfo cropDirectory = new DirectoryInfo(azn);
            // Root is the drive or share root, for example C:\ for C:\Data\Rec, so any two folders
            // on the same drive match.
            if (rightDirectory.Root.ToString() == cropDirectory.Root.ToString())
            {
                RecordingFolderOnDefaultRoot = true;
            }
        }
    }

    /// <summary>
    /// Codes 1 to 3 map to string ids 29 to 31, and any other code returns an empty string.
    /// PrepareRecording uses 1 when VideoDevicesCount is 0 and 3 when AudioDeviceName is empty.
    /// </summary>
    public static string GetDeviceLabel(int errorId)
    {
        switch (errorId)
        {
            case 1:
                return LocalizationHelper.GetString(29);

            case 2:
                return LocalizationHelper.GetString(30);

            case 3:
                return LocalizationHelper.GetString(31);
        }
        return string.Empty;
    }

    /// <summary>
    /// Codes 1 to 3 use string ids 32 to 34. PrepareRecording passes 1 for the folder checks, 2 for
    /// the fxu check and 3 for the empty Steps check. Any other code still shows the dialog, with
    /// empty text.
    /// </summary>
    public static void ShowErrorForCode(int errorId)
    {
        string Error = string.Empty;
        switch (errorId)
        {
            case 1:
                Error = LocalizationHelper.GetString(32);
                break;

            case 2:
                Error = LocalizationHelper.GetString(33);
                break;

            case 3:
                Error = LocalizationHelper.GetString(34);
                break;
        }
        MessageDialog.Show(Error, false, false);
    }

    /// <summary>
    /// Returns 0 when a blocking check fails and an error has been shown, 1 when it is fine to go
    /// on, and 2 when a device warning was raised and the user answered the prompt positively. RecordingFolderWarning
    /// is cleared first and set again only when the working folder can be written to but RecordingFolderOnDefaultRoot is
    /// false.
    /// </summary>
    public static int PrepareRecording(bool checkAudio)
    {
        RecordingFolderWarning = false;
        // RecordingFolderOnDefaultRoot must be up to date before the folder check below reads it.
        UpdateRootMatch();
        // The whole folder check runs only when axs is 0. ResetDefaults sets axs to 0.
        if (axs == 0)
        {
            // A folder that is missing is handed to bmt, and only a false result from bmt ends the
            // check with error 1.
            if (!Directory.Exists(GetWorkingFilePath()) && !bmt(GetWorkingFilePath()))
            {
                ShowErrorForCode(1);
                return 0;
            }
            // The write probe also fails for a folder that exists but cannot be written to, which
            // gives error 1 as well.
            if (CanWriteToFolder(GetWorkingFilePath()))
            {
                if (!RecordingFolderOnDefaultRoot)
                {
                    RecordingFolderWarning = true;
                }
            }
            else
            {
                ShowErrorForCode(1);
                return 0;
            }
        }
        // fxu is given azn, not the working folder. Any result of 4 or less stops the recording
        // with error 2.
        if (fxu(azn) < 5L)
        {
            ShowErrorForCode(2);
            return 0;
        }
        // When ActivityEEnabled is set, at least one entry in Steps is required.
        if ((ActivityEEnabled) && (Steps.Count == 0))
        {
            ShowErrorForCode(3);
            return 0;
        }
        // From here on, problems do not stop the recording outright. They are collected in error
        // and offered to the user in one yes/no prompt.
        string error = string.Empty;
        Capture.SelectVideoDevice();
        // The video device is checked only while the live view is on and axs is 0.
        if ((CaptureSession.showLiveView) && (axs == 0))
        {
            if (Capture.VideoDevicesCount == 0)
            {
                error = GetDeviceLabel(1);
            }
            else
            {
                GetDeviceLabel(2);
            }
        }
        // The temporary combo box is filled from the device list and its Text is set to AudioDeviceName. The
        // missing-audio warning depends only on AudioDeviceName being empty, and only when big or bil is set.
        if (checkAudio)
        {
            ComboBox audioDevicesCombo = new ComboBox();
            FillDeviceComboBox(audioDevicesCombo, Capture.AudioDevices, Capture.AudioDevice);
            audioDevicesCombo.Text = AudioDeviceName;
            if (AudioDeviceName == string.Empty)
            {
                if ((big) || (bil))
                {
                    if (error != string.Empty)
                    {
                        // When both warnings apply, the StringTable joiner separates the video
                        // text from the audio text.
                        error = error + StringTable.Get(-2080723618);
                    }
                    error = error + GetDeviceLabel(3);
                }
            }
        }
        // The prompt appends string 35 to the collected text. A false answer falls through to 1,
        // the same value as when no warning arose.
        if ((error != string.Empty) && MessageDialog.Show(error + StringTable.Get(-2080723618) + LocalizationHelper.GetString(35)))
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// The result is truncated toward zero, not rounded. With DpiScale at 1.25, 7 becomes 8 (from 8.75),
    /// and -7 becomes -8.
    /// </summary>
    public static int ScaleInt(int n)
    {
        return (int)(n * DpiScale);
    }

    /// <summary>
    /// Truncates the same way as ScaleInt: with DpiScale at 1.25, 10.5 gives 13.125, which becomes
    /// 13.
    /// </summary>
    public static int ScaleDouble(double n)
    {
        return (int)(n * DpiScale);
    }

    /// <summary>
    /// Restores option fields to fixed values, replaces Steps, bbm and bbn with new lists, and ends
    /// by calling DeleteTempFiles. azn and the folder paths are left alone. bbm and bbn are built
    /// from bao and bap, which InitializeFolders sets, so they only hold full paths when this runs
    /// after it.
    /// </summary>
    public static void ResetDefaults()
    {
        asp = 0.0;
        avd = false;
        PhotoCount = 3;
        MaxPhotoMails = 1;
        MaxMessageMails = 1;
        MaxVideoMails = 1;
        bis = 1;
        MaxPhotoPrints = 1;
        blz = 10.0;
        bma = 0;
        LogoFile = string.Empty;
        bmb = false;
        bmc = false;
        auk = 0;
        bds = true;
        bdt = true;
        bdu = false;
        bdv = 1;
        bgd = true;
        bge = true;
        bgf = true;
        bgg = true;
        bgi = 0;
        bgj = false;
        ben = 0;
        beo = 0;
        bep = 0;
        beq = false;
        ber = false;
        bes = false;
        ActivityBSoundEnabled = false;
        beu = false;
        bgm = false;
        bgn = string.Empty;
        axs = 0;
        MenuScreenItemCount = 4;
        AskUserName = false;
        AskUserId = false;
        AskEmail = false;
        NameRequired = true;
        IdRequired = true;
        ValidateEmail = true;
        bgo = true;
        BackgroundChangeAllowed = true;
        ActivityBTrimEnabled = false;
        ActivityBSpeedEnabled = false;
        ayk = true;
        // big and bii both start as true, so no IsMode test holds right after a reset.
        big = true;
        bih = true;
        bii = true;
        ActivityDEnabled = false;
        ActivityEEnabled = false;
        bil = false;
        bim = false;
        bin = false;
        bjg = true;
        bkc = string.Empty;
        ThemeColor = System.Windows.Media.Colors.Black;
        bkh = true;
        bki = true;
        bkj = false;
        bkk = false;
        bkl = false;
        bkm = true;
        bkn = false;
        // An empty list means that indexed writes such as Steps[axf] in BuildArgumentString throw
        // ArgumentOutOfRangeException until entries are added.
        Steps = new List<string>();
        bdy = 0;
        bdz = 0;
        bea = false;
        beb = 0;
        bec = 0;
        bed = 0;
        bee = false;
        bbm = new List<string> { bao + StringTable.Get(-2080731877) };
        bbn = new List<string> { bap + StringTable.Get(-2080731893) };
        TemplateAfterSticker = false;
        bcu = false;
        RightListOptionA = true;
        RightListOptionB = true;
        RightListOptionC = true;
        bcy = false;
        QueueListOptionA = true;
        QueueListOptionB = true;
        QueueListOptionC = true;
        bdc = false;
        HistoryListOptionA = true;
        HistoryListOptionB = true;
        HistoryListOptionC = true;
        ReviewAutoRepeatA = false;
        ReviewAutoRepeatB = false;
        ReviewAutoRepeatC = false;
        ReviewAutoRepeatD = false;
        ReviewAutoRepeatE = false;
        ReviewRepeatCountA = 1;
        ReviewRepeatCountB = 1;
        ReviewRepeatCountC = 1;
        ReviewRepeatCountD = 1;
        ReviewRepeatCountE = 1;
        azk = false;
        AfterPrintItemCount = 4;
        // RepeatCounts ends up holding 1 to 10. RepeatCounts must already have at least ten slots.
        for (int i = 0; i < 10; i++)
        {
            RepeatCounts[i] = i + 1;
        }
        // The same StringTable entry supplies the last character that DeleteTempFiles puts into
        // its search pattern through Right(..., 1).
        avw = StringTable.Get(-2080719184);
        DeleteTempFiles();
    }

    /// <summary>
    /// Deletes the top-level files in bab whose names match a pattern built partly from that
    /// StringTable entry. Any exception, from the search or from a locked file, is swallowed and
    /// ends the loop, so the files after the one that failed stay in place.
    /// </summary>
    public static void DeleteTempFiles()
    {
        try
        {
            foreach (string pdfPath in GetFiles(bab, StringTable.Get(-2080723145) + Right(StringTable.Get(-2080719184), 1) + StringTable.Get(-2080725359), SearchOption.TopDirectoryOnly, 0))
            {
                File.Delete(pdfPath);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Picks the label of the nearest of five ratios (1, 4/3, 16/9, 11/9 and 3/2) by absolute
    /// difference from a/b, and returns that ratio through o. Ties keep the earlier label because
    /// every test uses strict less-than. For 1920 by 1080 the ratio is 1.777..., which is 0 away
    /// from 16/9, so the third label wins.
    /// </summary>
    private static string GetAspectLabel(double a, double b, out double o)
    {
        string aspectRatioName = string.Empty;
        o = a / b;
        // Starting at 1000 makes the first test pass for any ratio below 1001.
        double distance = 1000.0;
        double difference = Math.Abs((double)(o - 1.0));
        if (difference < distance)
        {
            aspectRatioName = StringTable.Get(-2080731649);
            distance = difference;
        }
        difference = Math.Abs((double)(o - 1.3333333333333333));
        if (difference < distance)
        {
            aspectRatioName = StringTable.Get(-2080731671);
            distance = difference;
        }
        difference = Math.Abs((double)(o - 1.7777777777777777));
        if (difference < distance)
        {
            aspectRatioName = StringTable.Get(-2080731693);
            distance = difference;
        }
        difference = Math.Abs((double)(o - 1.2222222222222223));
        if (difference < distance)
        {
            aspectRatioName = StringTable.Get(-2080731682);
            distance = difference;
        }
        difference = Math.Abs((double)(o - 1.5));
        if (difference < distance)
        {
            aspectRatioName = StringTable.Get(-2080731703);
        }
        // With bgz non-zero, a suffix is appended and o is inverted, so 16/9 comes back as 0.5625.
        // The label is still chosen from the ratio before inversion.
        if (bgz != 0)
        {
            aspectRatioName = aspectRatioName + StringTable.Get(-2080720574);
            o = 1.0 / o;
        }
        return aspectRatioName;
    }

    /// <summary>
    /// Parses CaptureSize into blo and blp and PreviewSize into blq and blr. It then writes two
    /// preview images 300 pixels wide into TempFolder and saves the four values from fwi, fwm, fws
    /// and fww to ReferenceSizeFile.
    /// </summary>
    public static void SaveResolutionSettings()
    {
        // When CaptureSize does not contain the expected separator, it is replaced with a default before
        // it is split. Without this, bhsFrameSize[1] could be out of range.
        if (!CaptureSize.Contains(StringTable.Get(-2080731725)))
        {
            CaptureSize = StringTable.Get(-2080721024);
        }
        if (!PreviewSize.Contains(StringTable.Get(-2080731725)))
        {
            PreviewSize = StringTable.Get(-2080721024);
        }
        // Index 1 exists only because the check above puts a value containing the separator into
        // CaptureSize. If the text after the 'x' is not a whole number, Convert.ToInt32 throws.
        string[] bhsFrameSize = CaptureSize.Split(new char[] { 'x' });
        blo = Convert.ToInt32(bhsFrameSize[0]);
        blp = Convert.ToInt32(bhsFrameSize[1]);
        bcj = TempFolder + StringTable.Get(-2080731717);
        double oRelation;
        // The preview height is 300 divided by the returned ratio. For 1920 by 1080 that is
        // 168.75, which Convert.ToInt32 rounds to 169. With bgz set the ratio is inverted and the
        // same input gives 533.
        ResizeImage(aws + StringTable.Get(-2080731732) + GetAspectLabel((double)fwi(), (double)fwm(), out oRelation) + StringTable.Get(-2080725328),
            bcj, 300, Convert.ToInt32((double)(300.0 / oRelation)), System.Drawing.Imaging.ImageFormat.Jpeg, false, 100L, false);
        // RenderImageWithBadge is handed bcj only after ResizeImage has written that file.
        DrawingHelpers.RenderImageWithBadge(bcj);
        // The same rule holds here: the default above guarantees index 1, but a part that is not a
        // number still makes Convert.ToInt32 throw.
        string[] bhtFrameSize = PreviewSize.Split(new char[] { 'x' });
        blq = Convert.ToInt32(bhtFrameSize[0]);
        blr = Convert.ToInt32(bhtFrameSize[1]);
        PhotoImagePath = TempFolder + StringTable.Get(-2080731751);
        ResizeImage(aws + StringTable.Get(-2080731732) + GetAspectLabel((double)fws(), (double)fww(), out oRelation) + StringTable.Get(-2080725328),
            PhotoImagePath, 300, Convert.ToInt32((double)(300.0 / oRelation)), System.Drawing.Imaging.ImageFormat.Jpeg, false, 100L, false);
        // The four dimensions go out in the order fwi, fwm, fws, fww, joined by one separator
        // string. Anything that reads ReferenceSizeFile back has to split them in this same order.
        File.WriteAllText(ReferenceSizeFile, fwi() + StringTable.Get(-2080719018) + fwm() + StringTable.Get(-2080719018) + fws() + StringTable.Get(-2080719018) + fww());
        // bls is true only when the first value written matches the third and the second matches
        // the fourth.
        bls = fwi() == fws() && fwm() == fww();
    }

    /// <summary>
    /// Sends each enabled value to the grabber in a fixed order, starting with exposure, and leaves
    /// disabled settings as the device has them. The first call that throws skips all the later
    /// ones, and the exception is swallowed.
    /// </summary>
    public static void ApplyCameraSettings(VidGrabNoForm.VideoGrabber grabber)
    {
        try
        {
            if (ExposureEnabled)
            {
                grabber.SetCameraControl(VidGrabNoForm.TCameraControl.cc_Exposure, false, false, ExposureValue);
            }
            if (GainEnabled)
            {
                grabber.SetVideoQuality(VidGrabNoForm.TVideoQuality.vq_Gain, false, false, GainValue);
            }
            if (BrightnessEnabled)
            {
                grabber.SetVideoQuality(VidGrabNoForm.TVideoQuality.vq_Brightness, false, false, BrightnessValue);
            }
            if (ContrastEnabled)
            {
                grabber.SetVideoQuality(VidGrabNoForm.TVideoQuality.vq_Contrast, false, false, ContrastValue);
            }
            if (HueEnabled)
            {
                grabber.SetVideoQuality(VidGrabNoForm.TVideoQuality.vq_Hue, false, false, HueValue);
            }
            if (SaturationEnabled)
            {
                grabber.SetVideoQuality(VidGrabNoForm.TVideoQuality.vq_Saturation, false, false, SaturationValue);
            }
            if (WhiteBalanceEnabled)
            {
                grabber.SetVideoQuality(VidGrabNoForm.TVideoQuality.vq_WhiteBalance, false, false, WhiteBalanceValue);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Builds a modal dark-grey dialog with a label, a text box filled from mD and limited to mT
    /// characters, and OK and Cancel buttons. Enter and Escape work through AcceptButton and
    /// CancelButton.
    /// </summary>
    public static DialogResult ShowInputDialog(string caption, string description, int mT, ref string mD)
    {
        Form form = new Form();
        Label label = new Label();
        TextBox textBox = new TextBox();
        Button button = new Button();
        Button button2 = new Button();
        form.Text = caption;
        label.Text = description;
        textBox.Text = mD;
        textBox.MaxLength = mT;
        button.Text = LocalizationHelper.GetString(0x195);
        button2.Text = LocalizationHelper.GetString(0xcb);
        button.DialogResult = DialogResult.OK;
        button2.DialogResult = DialogResult.Cancel;
        button.ForeColor = System.Drawing.Color.White;
        button2.ForeColor = System.Drawing.Color.White;
        label.SetBounds(9, 20, 0x174, 13);
        textBox.SetBounds(12, 0x24, 0x174, 20);
        button.SetBounds(0xe4, 0x48, 0x4b, 0x17);
        button2.SetBounds(0x135, 0x48, 0x4b, 0x17);
        label.ForeColor = System.Drawing.Color.White;
        label.AutoSize = true;
        textBox.Anchor |= AnchorStyles.Right;
        button.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        button2.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        form.BackColor = System.Drawing.Color.FromArgb(0xff, 0x2c, 0x2c, 0x2c);
        form.ClientSize = new System.Drawing.Size(0x18c, 0x6b);
        form.Controls.AddRange(new Control[] { label, textBox, button, button2 });
        // The 396 width set above is replaced by the larger of 300 and label.Right plus 10. A
        // label ending at 410 therefore gives 420, and a short label can leave the form narrower
        // than 396.
        form.ClientSize = new System.Drawing.Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
        form.FormBorderStyle = FormBorderStyle.FixedDialog;
        form.StartPosition = FormStartPosition.CenterScreen;
        form.MinimizeBox = false;
        form.MaximizeBox = false;
        form.AcceptButton = button;
        form.CancelButton = button2;
        DialogResult xdi = form.ShowDialog();
        // mD is overwritten whatever the result, so after Cancel it holds the edited text too.
        // Callers must check the returned DialogResult.
        mD = textBox.Text;
        return xdi;
    }

    public static string KeepPath(string pathOfPhoto)
    {
        return pathOfPhoto;
    }

    /// <summary>
    /// Writes a copy to a new temp path. With bfg set, the copy gets the StringTable extension and
    /// stays JPEG. Otherwise it keeps the source extension, and bhq picks the encoder; any value
    /// other than 0, 2 and 3, such as 1, leaves JPEG.
    /// </summary>
    public static string SaveImageCopy(string sourceFileName)
    {
        string fileOut = NewTempPath();
        System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Jpeg;
        if (bfg)
        {
            fileOut = fileOut + StringTable.Get(-2080725328);
        }
        else
        {
            fileOut = fileOut + Path.GetExtension(sourceFileName);
            switch (bhq)
            {
                case 0:
                    format = System.Drawing.Imaging.ImageFormat.Png;
                    break;

                case 2:
                    format = System.Drawing.Imaging.ImageFormat.Gif;
                    break;

                case 3:
                    format = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
            }
        }
        // ImageWidth and ImageHeight are only current after this call, and the size test below
        // reads them.
        ReadImageSize(sourceFileName);
        // Either side over its bound sends the image through ResizeImage with bfi by bfj. A 4000
        // by 3000 image with bfi at 1920 goes that way even if its height fits.
        if ((ImageWidth > bfi) || (ImageHeight > bfj))
        {
            ResizeImage(sourceFileName, fileOut, bfi, bfj, format, true, JpegQuality, false);
        }
        else
        {
            SaveImageAs(System.Drawing.Image.FromFile(sourceFileName), fileOut, format, JpegQuality);
        }
        return fileOut;
    }

    /// <summary>
    /// Returns the original path unless the image is larger than ScreenWidth by ScreenHeight, the user agrees to
    /// resize it, and its folder can be written to. In that case, a resized copy is saved next to
    /// the original under a new name, and that path is returned.
    /// </summary>
    public static string ResizeImageIfNeeded(string fileInput)
    {
        ReadImageSize(fileInput);
        string choose = fileInput;
        if ((ImageWidth > ScreenWidth) || (ImageHeight > ScreenHeight))
        {
            if (MessageDialog.Show(LocalizationHelper.GetString(878)))
            {
                if (CanWriteToFolder(Path.GetDirectoryName(fileInput)))
                {
                    // The new name puts a StringTable tag between the base name and the original
                    // extension, in the same folder, so the original file is kept.
                    choose = Path.GetDirectoryName(fileInput) + StringTable.Get(-2080723137) + Path.GetFileNameWithoutExtension(fileInput) + StringTable.Get(-2080731766) + Path.GetExtension(fileInput);
                    // ScreenWidth and ScreenHeight are cast to int, which drops any fraction. The
                    // format is passed as null.
                    ResizeImage(fileInput, choose, (int)ScreenWidth, (int)ScreenHeight, null, true, JpegQuality, false);
                }
                else
                {
                    // When the folder cannot be written to, the message names the folder and the
                    // original path is returned unchanged.
                    MessageDialog.Show(LocalizationHelper.GetString(879) + StringTable.Get(-2080724216) + Path.GetDirectoryName(fileInput), false, false);
                }
            }
        }
        return choose;
    }

    /// <summary>
    /// The test reads bmq(azq, 1) rather than the argument, while the append goes to the argument.
    /// InitializePaths passes azq itself, so there both refer to the same string.
    /// </summary>
    public static void EnsureTrailingSeparator(ref string rutaConBarra)
    {
        if (bmq(azq, 1) != StringTable.Get(-2080723137))
        {
            rutaConBarra = rutaConBarra + StringTable.Get(-2080723137);
        }
    }

    /// <summary>
    /// Sets aws to the folder of the running assembly, and azq and azp to the per-user and
    /// machine-wide data folders under ProgramName. A file in azp can point azq to another folder,
    /// which is used only if that folder exists. Otherwise azq is reset and passed to bmt.
    /// </summary>
    public static void InitializePaths()
    {
        System.Reflection.Assembly _assembly = System.Reflection.Assembly.GetExecutingAssembly();
        aws = Path.GetDirectoryName(_assembly.GetModules()[0].FullyQualifiedName) + StringTable.Get(-2080723137);
        azq = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723137);
        azp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723137);
        bool checkLocationProject = true;
        string configProjectPathFileName = StringTable.Get(-2080732045);
        if (File.Exists(azp + configProjectPathFileName))
        {
            // The whole file content becomes the path, so stray characters such as a trailing
            // newline make Directory.Exists fail, and the default folder is used.
            azq = File.ReadAllText(azp + configProjectPathFileName);
            EnsureTrailingSeparator(ref azq);
            if (Directory.Exists(azq))
            {
                checkLocationProject = false;
            }
        }
        if (checkLocationProject)
        {
            // azq is put back because the redirect may have replaced it with a folder that does
            // not exist.
            azq = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723137);
            azp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723137);
            bmt(azq);
        }
        // A folder that cannot be written to only brings up a warning, and start-up carries on.
        if (!CanWriteToFolder(azq))
        {
            MessageDialog.Show(StringTable.Get(-2080732058) + azq + StringTable.Get(-2080732099), false, false);
        }
    }

    /// <summary>
    /// Derives folder and file paths from CommonDocuments, Personal, the temp folder, aws and azq,
    /// and passes many of them to bmt. It also fills the localized text fields and the bck list,
    /// and sets DpiScale and the sizes based on the screen. The localized reads come after
    /// LocalizationHelper.StartBackgroundWorker.
    /// </summary>
    public static void InitializeFolders()
    {
        bad = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080731931);
        ExtractFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723596) + LocalizationHelper.GetString(19999) + StringTable.Get(-2080723137);
        bmt(ExtractFolder);
        LocalizationHelper.StartBackgroundWorker();
        ass = LocalizationHelper.GetString(10000);
        ast = LocalizationHelper.GetString(2006) + StringTable.Get(-2080731947);
        asu = LocalizationHelper.GetString(2007);
        asv = LocalizationHelper.GetString(2008);
        asw = LocalizationHelper.GetString(10001);
        asx = LocalizationHelper.GetString(10002) + StringTable.Get(-2080731966);
        asy = LocalizationHelper.GetString(10003) + StringTable.Get(-2080731999);
        ImageFilePattern = StringTable.Get(-2080731296);
        ata = LocalizationHelper.GetString(10004) + StringTable.Get(-2080731330);
        atb = LocalizationHelper.GetString(10005);
        // Adds the twenty strings with ids 5510 through 5529 to whatever avb already holds, since
        // avb is not cleared first.
        for (int i = 5510; i < 5530; i++)
        {
            avb.Add(LocalizationHelper.GetString(i));
        }
        bbq = new System.Drawing.Bitmap(1, 1);
        // DpiScale is the screen DPI divided by 96, so at 120 DPI it is 1.25. ScaleInt and ScaleDouble
        // depend on this value being set here.
        DpiScale = System.Drawing.Graphics.FromImage(bbq).DpiX / 96f;
        // Margins are set only while DefaultMarginX is still 0, so values already loaded are kept.
        // The pair starts at 8.3 by 11.7 and becomes 8.5 by 11.0 for the three listed LCIDs.
        if (PrintJob.DefaultMarginX == 0.0)
        {
            PrintJob.DefaultMarginX = 8.3;
            PrintJob.DefaultMarginY = 11.7;
            CultureInfo mainLanguage = CultureInfo.InstalledUICulture;
            if ((mainLanguage.LCID == 0x409) || (mainLanguage.LCID == 0x1009) || (mainLanguage.LCID == 0x80a))
            {
                PrintJob.DefaultMarginX = 8.5;
                PrintJob.DefaultMarginY = 11.0;
            }
        }
        LoadSettings3();
        for (int i = 0; i < 10; i++)
        {
            ShortcutScreens[i] = string.Empty;
            azi[i] = string.Empty;
        }
        // Sizes are based on the shorter side. A landscape layout divides ScreenHeight by 20, and a
        // portrait one divides ScreenWidth by 28. For example, with ScreenHeight = 1080, bbr is 54, arm is 90 and
        // arn is 45.
        if (ScreenWidth > ScreenHeight)
        {
            bbr = (int)Math.Floor((double)(ScreenHeight / 20.0));
            arm = ScreenHeight / 12.0;
        }
        else
        {
            // A 1080 by 1920 portrait screen gives bbr = floor(1080 / 28) = 38, arm = 90, arn = 45
            // and bbs = 76.
            bbr = (int)Math.Floor((double)(ScreenWidth / 28.0));
            arm = ScreenWidth / 12.0;
        }
        arn = arm / 2.0;
        bbs = bbr * 2;
        // Clearing first means a repeated call does not duplicate the 72 entries added below.
        bck.Clear();
        bck.Add(StringTable.Get(-2080731389));
        bck.Add(StringTable.Get(-2080731149));
        bck.Add(StringTable.Get(-2080731165));
        bck.Add(StringTable.Get(-2080731178));
        bck.Add(StringTable.Get(-2080731193));
        bck.Add(StringTable.Get(-2080731203));
        bck.Add(StringTable.Get(-2080731247));
        bck.Add(StringTable.Get(-2080731261));
        bck.Add(StringTable.Get(-2080731531));
        bck.Add(StringTable.Get(-2080731543));
        bck.Add(StringTable.Get(-2080731555));
        bck.Add(StringTable.Get(-2080731599));
        bck.Add(StringTable.Get(-2080731604));
        bck.Add(StringTable.Get(-2080731637));
        bck.Add(StringTable.Get(-2080731418));
        bck.Add(StringTable.Get(-2080731451));
        bck.Add(StringTable.Get(-2080731486));
        bck.Add(StringTable.Get(-2080731517));
        bck.Add(StringTable.Get(-2080732802));
        bck.Add(StringTable.Get(-2080732835));
        bck.Add(StringTable.Get(-2080732880));
        bck.Add(StringTable.Get(-2080732896));
        bck.Add(StringTable.Get(-2080732907));
        bck.Add(StringTable.Get(-2080732919));
        bck.Add(StringTable.Get(-2080732674));
        bck.Add(StringTable.Get(-2080732719));
        bck.Add(StringTable.Get(-2080732731));
        bck.Add(StringTable.Get(-2080732741));
        bck.Add(StringTable.Get(-2080732782));
        bck.Add(StringTable.Get(-2080732791));
        bck.Add(StringTable.Get(-2080733086));
        bck.Add(StringTable.Get(-2080733102));
        bck.Add(StringTable.Get(-2080733119));
        bck.Add(StringTable.Get(-2080733132));
        bck.Add(StringTable.Get(-2080733146));
        bck.Add(StringTable.Get(-2080733156));
        bck.Add(StringTable.Get(-2080733170));
        bck.Add(StringTable.Get(-2080732958));
        bck.Add(StringTable.Get(-2080732970));
        bck.Add(StringTable.Get(-2080732981));
        bck.Add(StringTable.Get(-2080732996));
        bck.Add(StringTable.Get(-2080733009));
        bck.Add(StringTable.Get(-2080733055));
        bck.Add(StringTable.Get(-2080732296));
        bck.Add(StringTable.Get(-2080732305));
        bck.Add(StringTable.Get(-2080732344));
        bck.Add(StringTable.Get(-2080732384));
        bck.Add(StringTable.Get(-2080732391));
        bck.Add(StringTable.Get(-2080732405));
        bck.Add(StringTable.Get(-2080732161));
        bck.Add(StringTable.Get(-2080732197));
        bck.Add(StringTable.Get(-2080732229));
        bck.Add(StringTable.Get(-2080732264));
        bck.Add(StringTable.Get(-2080732551));
        bck.Add(StringTable.Get(-2080732585));
        bck.Add(StringTable.Get(-2080732615));
        bck.Add(StringTable.Get(-2080732649));
        bck.Add(StringTable.Get(-2080732423));
        bck.Add(StringTable.Get(-2080732457));
        bck.Add(StringTable.Get(-2080732487));
        bck.Add(StringTable.Get(-2080732519));
        bck.Add(StringTable.Get(-2080733827));
        bck.Add(StringTable.Get(-2080733870));
        bck.Add(StringTable.Get(-2080733881));
        bck.Add(StringTable.Get(-2080733892));
        bck.Add(StringTable.Get(-2080733935));
        bck.Add(StringTable.Get(-2080733946));
        bck.Add(StringTable.Get(-2080733701));
        bck.Add(StringTable.Get(-2080733744));
        bck.Add(StringTable.Get(-2080733755));
        bck.Add(StringTable.Get(-2080733766));
        bck.Add(StringTable.Get(-2080733777));
        // When the named family is not installed, System.Drawing substitutes a default family, so
        // Name differs and bll becomes false.
        System.Drawing.Font f = new System.Drawing.Font(StringTable.Get(-2080733819), 12f);
        bll = (f.Name == StringTable.Get(-2080733819));
        awt = aws + ProgramName + StringTable.Get(-2080734091);
        // For LanguageCode 1 the alternative file is used if it exists beside the program.
        // Otherwise awt keeps the first name.
        if ((LocalizationHelper.LanguageCode == 1) && File.Exists(aws + ProgramName + StringTable.Get(-2080734112)))
        {
            awt = aws + ProgramName + StringTable.Get(-2080734112);
        }
        TempFolder = Path.GetTempPath() + ProgramName + StringTable.Get(-2080723137);
        QuestionTemplateFile = TempFolder + StringTable.Get(-2080734100);
        AnswerFile = TempFolder + StringTable.Get(-2080734118);
        // The camera's snapshot is taken into the temp folder under the capture files' name; the
        // session record is kept beside the settings, under the program's name.
        SnapshotPath = TempFolder + LocalizationHelper.GetString(850);
        SessionFile = azq + ProgramName + StringTable.Get(-2080724179);
        bab = TempFolder + StringTable.Get(-2080734135);
        StatusManager.SetWorkingFolder(TempFolder + StringTable.Get(-2080734153));
        // Mail mode 3 leaves its report files for the helper in the folder it shares with it.
        ReportFolder = TempFolder + StringTable.Get(-2080734153) + StringTable.Get(-2080723137);
        bmt(bab);
        bac = TempFolder + StringTable.Get(-2080734174);
        bmt(bac);
        // The picture of the print page (SaveDefaultImage) is kept with the pages, named after it.
        DefaultImagePath = bac + StringTable.Get(-2080724720) + StringTable.Get(-2080720398);
        bbb = azq + StringTable.Get(-2080734161);
        awp = azq + awu + StringTable.Get(-2080724179);
        DefaultRecordingFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723137) + LocalizationHelper.GetString(38) + StringTable.Get(-2080723137);
        bmt(DefaultRecordingFolder);
        // azn starts equal to DefaultRecordingFolder, so UpdateRootMatch finds an exact match
        // until azn is changed, for example by SetBaseFolder.
        azn = DefaultRecordingFolder;
        baf = ExtractFolder + LocalizationHelper.GetString(20045) + StringTable.Get(-2080723137);
        bmt(baf);
        ImageLibraryFolder = ExtractFolder + LocalizationHelper.GetString(20031) + StringTable.Get(-2080723137);
        bmt(ImageLibraryFolder);
        ban = ImageLibraryFolder + LocalizationHelper.GetString(20040) + StringTable.Get(-2080723137);
        LastImageFolder = ban;
        bak = Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures);
        bal = Environment.GetFolderPath(Environment.SpecialFolder.CommonVideos);
        bam = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
        BackgroundsFolder = ExtractFolder + LocalizationHelper.GetString(20006) + StringTable.Get(-2080723137);
        bmt(BackgroundsFolder);
        LastBackgroundFolder = BackgroundsFolder + LocalizationHelper.GetString(20019) + StringTable.Get(-2080723137);
        bao = BackgroundsFolder + LocalizationHelper.GetString(20016) + StringTable.Get(-2080723137);
        bmt(bao);
        bap = ImageLibraryFolder + LocalizationHelper.GetString(20041) + StringTable.Get(-2080723137);
        bmt(bap);
        baq = ImageLibraryFolder + LocalizationHelper.GetString(20043) + StringTable.Get(-2080723137);
        bmt(baq);
        bar = ImageLibraryFolder + LocalizationHelper.GetString(20034) + StringTable.Get(-2080723137);
        bmt(bar);
        bat = ImageLibraryFolder + LocalizationHelper.GetString(20033) + StringTable.Get(-2080723137);
        bmt(bat);
        ContentFolder = ExtractFolder + LocalizationHelper.GetString(20023) + StringTable.Get(-2080723137);
        bmt(ContentFolder);
        // Takes a snapshot of the files present now, stored as lower-cased names without their
        // folder. FindMatchingFile searches only this array, so files added later are not found
        // until this runs again.
        ContentFileNames = Directory.GetFiles(ContentFolder);
        for (int i = 0; i < Enumerable.Count(ContentFileNames); i++)
        {
            ContentFileNames[i] = Path.GetFileName(ContentFileNames[i]).ToLower();
        }
        OverlaysFolder = ContentFolder + LocalizationHelper.GetString(20025) + StringTable.Get(-2080723137);
        bmt(OverlaysFolder);
        // The event's languages are the folders of OverlaysFolder, named as the setup wizard lists them.
        foreach (string directory in Directory.GetDirectories(OverlaysFolder))
        {
            Languages.Add(new Language { Code = Path.GetFileNameWithoutExtension(directory).ToLower() });
        }
        ScreensFolder = ExtractFolder + LocalizationHelper.GetString(20044) + StringTable.Get(-2080723137);
        bmt(ScreensFolder);
        bie = ExtractFolder + LocalizationHelper.GetString(20000) + StringTable.Get(-2080723137);
        bmt(bie);
        bax = bie + LocalizationHelper.GetString(20001) + StringTable.Get(-2080723137);
        bmt(bax);
        bay = ExtractFolder + LocalizationHelper.GetString(20047) + StringTable.Get(-2080723137);
        bmt(bay);
        baz = bay + LocalizationHelper.GetString(20048) + StringTable.Get(-2080723137);
        bmt(baz);
        UserDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + StringTable.Get(-2080723137) + ProgramName + StringTable.Get(-2080723137);
        bmt(UserDocumentsFolder);
        DefaultEventFile = UserDocumentsFolder + StringTable.Get(-2080734205);
        bkx = azq + StringTable.Get(-2080733964);
        // The licence file sits in the settings folder; bkx is the one file there that nothing
        // else reads.
        LicenseFilePath = bkx;
        StoredImageFile1 = TempFolder + StringTable.Get(-2080733974);
        StoredImageFile2 = TempFolder + StringTable.Get(-2080733991);
        WizardPreviewFile = TempFolder + StringTable.Get(-2080734008);
        azu = TempFolder + StringTable.Get(-2080734025);
        PrimaryReferenceFile = azq + StringTable.Get(-2080734035);
        SecondaryReferenceFile = azq + StringTable.Get(-2080734049);
        ReferenceSizeFile = TempFolder + StringTable.Get(-2080733327);
        PrintFilePath = TempFolder + StringTable.Get(-2080733336);
        azy = azq + StringTable.Get(-2080733346);
        // RenderTitledThumbnail gets azy as soon as it is set. bci gets the same treatment below
        // with a different title string.
        DrawingHelpers.RenderTitledThumbnail(azy, StringTable.Get(-2080733384));
        bci = azq + StringTable.Get(-2080733404);
        DrawingHelpers.RenderTitledThumbnail(bci, StringTable.Get(-2080733410));
        azz = aws + StringTable.Get(-2080733430);
        // The camera view's picture while no camera shows: ImageViewer shows this file of the program
        // on the same image that ResetTargetImages fills with NoCameraImagePath.
        NoCameraImagePath = aws + StringTable.Get(-2080750002);
        // The download and page base: no web address is named in the code, so packs and pages are
        // looked up beside the program's other files.
        atp = aws;
        // The numeric LanguageCode goes into the file name, so each language code reads a
        // different terms file.
        DefaultTermsFile = aws + StringTable.Get(-2080733216) + LocalizationHelper.LanguageCode + StringTable.Get(-2080724179);
        bmg = ContentFolder + StringTable.Get(-2080733241);
        // CefSetup.Initialize is called only after every path above has been assigned.
        CefSetup.Initialize();
    }

    /// <summary>
    /// When asa is set and the update temp folder holds files, the user can choose to keep them,
    /// which sets blt and OptionsEdited. Declining, or asa being false, calls fys on the folder.
    /// </summary>
    public static void CheckTempFolder()
    {
        if (asa)
        {
            DirectoryInfo _dirUpdatestemp = new DirectoryInfo(bac);
            // GetFiles lists only top-level files, so a folder that holds only subfolders counts
            // as empty, and neither the prompt nor fys runs.
            if (_dirUpdatestemp.GetFiles().Count() > 0)
            {
                if (MessageDialog.Show(LocalizationHelper.GetString(39)))
                {
                    blt = true;
                    OptionsEdited = true;
                }
                else
                {
                    fys(bac);
                }
            }
        }
        else
        {
            fys(bac);
        }
    }

    /// <summary>
    /// Setup counts as complete when a fixed marker file exists in bad; only its existence is
    /// checked, and its content is never read.
    /// </summary>
    public static bool IsSetupComplete()
    {
        return File.Exists(bad + StringTable.Get(-2080722977));
    }

    public static void ShowSetupIfNeeded(bool forceWelcome)
    {
        // forceWelcome shows NoticeForm whatever the values of aup or the marker file.
        if (forceWelcome || (aup && !IsSetupComplete()))
        {
            NoticeForm notice = new NoticeForm();
            notice.ShowDialog();
        }
    }

    /// <summary>
    /// Decodes only the first frame to get its pixel size, which is stored in ImageWidth and ImageHeight. Callers
    /// read those two fields right after calling this.
    /// </summary>
    public static void ReadImageSize(string img)
    {
        using (FileStream fs = File.OpenRead(img))
        {
            // A missing file throws from OpenRead, and an unsupported format throws from
            // BitmapDecoder.Create; neither exception is caught here.
            BitmapDecoder newFrame = BitmapDecoder.Create(fs, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.Default);
            ImageWidth = newFrame.Frames[0].PixelWidth;
            ImageHeight = newFrame.Frames[0].PixelHeight;
        }
    }

    /// <summary>
    /// Returns the first name in ContentFileNames that starts with the lower-cased argument, in the
    /// order the files were listed. For example, logo matches both logo.png and logo2.png, and
    /// whichever comes first is returned. No match returns an empty string.
    /// </summary>
    public static string FindMatchingFile(string file)
    {
        file = file.ToLower();
        for (int i = 0; i < Enumerable.Count(ContentFileNames); i++)
        {
            if (ContentFileNames[i].IndexOf(file) == 0)
            {
                return ContentFileNames[i];
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Probes by writing a small file, named from a StringTable entry, into the folder and then
    /// deleting it. Any exception gives false, whether from a missing folder, a lack of permission
    /// or a failed delete. If the write succeeds but the delete throws, the probe file remains and
    /// the result is still false.
    /// </summary>
    public static bool CanWriteToFolder(string pathCarpeta)
    {
        string file = pathCarpeta + StringTable.Get(-2080733251);
        try
        {
            File.WriteAllText(file, StringTable.Get(-2080723596));
            File.Delete(file);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
