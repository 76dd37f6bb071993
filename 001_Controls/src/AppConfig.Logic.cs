using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Controls;

// The methods that the rest of the program calls on AppConfig and that the other parts leave
// unwritten. Where one operation is called under several names, the readable name holds the code
// and the others forward to it.
public static partial class AppConfig
{
    // Settings paths of the main settings file and of the saved booths (SettingsFolder files with
    // the same extension); filled by bnu.
    private static string defaultSettingsFile;
    private static readonly List<string> boothFiles = new List<string>();
    // Pay lines of the settings file, kept in file order so SaveSettings writes them back.
    private static readonly List<string> paySettings = new List<string>();
    private static readonly Random random = new Random();
    private const string PreferencesKey = @"Software\";

    /// <summary>
    /// A text the user typed in place of text Id (empty: the default text stands).
    /// </summary>
    public sealed class TextOverride
    {
        public int Id;
        public string Text;
    }

    /// <summary>
    /// An editable text as the editor lists it.
    /// </summary>
    public sealed class TextResource
    {
        public int Id;
        public string Caption;
    }

    #region Start-up, preferences and booths

    /// <summary>
    /// Lists the saved booths: every file in SettingsFolder with the settings file's extension,
    /// other than the settings file itself. Each becomes a ChoiceItem whose Index is its position.
    /// </summary>
    public static void bnu()
    {
        defaultSettingsFile = SettingsFilePath;
        boothFiles.Clear();
        Booths = new List<ChoiceItem>();
        if (string.IsNullOrEmpty(SettingsFilePath) || string.IsNullOrEmpty(SettingsFolder) || !Directory.Exists(SettingsFolder))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(SettingsFolder, "*" + Path.GetExtension(SettingsFilePath)).OrderBy(f => f))
        {
            if (!string.Equals(file, SettingsFilePath, StringComparison.OrdinalIgnoreCase))
            {
                Booths.Add(new ChoiceItem { Index = boothFiles.Count, Label = Path.GetFileNameWithoutExtension(file) });
                boothFiles.Add(file);
            }
        }
    }

    /// <summary>
    /// Reads the program-wide preferences kept in the user's registry: the booth to start with
    /// (ayt, -1 for the main settings), whether the setup notice shows again (aup), whether
    /// updates are looked for at the start, and the camera and microphone chosen (none: empty).
    /// </summary>
    public static void bnv()
    {
        ayt = -1;
        aup = true;
        VideoDeviceName = AudioDeviceName = string.Empty;
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PreferencesKey + ProgramName))
        {
            if (key != null)
            {
                ayt = Convert.ToInt32(key.GetValue(nameof(ayt), -1));
                aup = Convert.ToBoolean(key.GetValue(nameof(aup), true));
                CheckForUpdatesOnStart = Convert.ToBoolean(key.GetValue(nameof(CheckForUpdatesOnStart), false));
                VideoDeviceName = Convert.ToString(key.GetValue(nameof(VideoDeviceName), string.Empty));
                AudioDeviceName = Convert.ToString(key.GetValue(nameof(AudioDeviceName), string.Empty));
            }
        }
    }

    /// <summary>
    /// Writes back what bnv reads, so the start booth, the notice choice and the devices survive a restart.
    /// </summary>
    public static void SavePreferences()
    {
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(PreferencesKey + ProgramName))
        {
            key.SetValue(nameof(ayt), ayt);
            key.SetValue(nameof(aup), aup.ToString());
            key.SetValue(nameof(CheckForUpdatesOnStart), CheckForUpdatesOnStart.ToString());
            key.SetValue(nameof(VideoDeviceName), VideoDeviceName);
            key.SetValue(nameof(AudioDeviceName), AudioDeviceName);
        }
    }

    /// <summary>
    /// Makes booth index the one in use and the one to start with: -1 (or an index no booth has)
    /// selects the main settings file. The settings are reloaded only when the file changes.
    /// </summary>
    public static void fzi(int index)
    {
        if (defaultSettingsFile == null)
        {
            defaultSettingsFile = SettingsFilePath;
        }
        ayt = (index >= 0 && index < boothFiles.Count) ? index : -1;
        string file = ayt == -1 ? defaultSettingsFile : boothFiles[ayt];
        if (file != SettingsFilePath)
        {
            SettingsFilePath = file;
            LoadSettings();
        }
    }

    /// <summary>
    /// The name of booth index; below zero, the name of the main settings file.
    /// </summary>
    public static string GetBoothName(int index)
    {
        if (index >= 0 && index < boothFiles.Count)
        {
            return Booths[index].Label;
        }
        return Path.GetFileNameWithoutExtension(defaultSettingsFile ?? SettingsFilePath ?? string.Empty);
    }

    /// <summary>
    /// A new event file beside the default one (DefaultEventFile), named after the current time so every
    /// finished setup gets its own working subfolder.
    /// </summary>
    public static string fwl()
    {
        return UserDocumentsFolder + DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + Path.GetExtension(DefaultEventFile);
    }

    /// <summary>
    /// Records whether the shared setup has been completed, for the wizard's closing message.
    /// </summary>
    public static void fxf()
    {
        bku = IsSetupComplete();
    }

    /// <summary>
    /// Completes the setup step: writes the marker that IsSetupComplete looks for into the shared
    /// setup folder; false when that folder can't be written.
    /// </summary>
    public static bool fwt()
    {
        try
        {
            bmt(Path.GetDirectoryName(bad + StringTable.Get(-2080722977)));
            File.WriteAllText(bad + StringTable.Get(-2080722977), string.Empty);
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion

    #region Settings file

    /// <summary>
    /// Reloads the settings file in use. The lists that LoadSettings2 appends to are emptied first,
    /// so a reload does not double them.
    /// </summary>
    public static void LoadSettings()
    {
        ActionCodes.Clear();
        ActionLabels.Clear();
        PriceEntries.Clear();
        paySettings.Clear();
        TextOverrides.Clear();
        LoadSettings2();
    }

    /// <summary>
    /// Writes every key that LoadSettings2 reads, in the form it parses: whole numbers and
    /// True/False as text, decimals with a point, colours as #AARRGGBB, the date in the current
    /// culture. Repeated keys (choices, pay and price lines, multi-choice values) get one line per
    /// entry. The price entry that LoadSettings2 builds from Text11 is not written, since the load
    /// builds it again. Keys read only at a licence level are written at that level only; below it
    /// the lines the file already has for them are kept.
    /// </summary>
    public static void SaveSettings()
    {
        // LoadSettings2 splits at the first KeyValueSeparator character, or at white space when there
        // is none.
        string separator = KeyValueSeparator != null && KeyValueSeparator.Length > 0 ? KeyValueSeparator[0].ToString() : " ";
        string priceFromText11 = Text11 + FieldSeparator + Flag63.ToString() + FieldSeparator + Flag64.ToString() + FieldSeparator + Flag66.ToString() + FieldSeparator + Flag62.ToString() + FieldSeparator + Flag65.ToString();
        // LoadSettings2 reads some keys only at a licence level. Below that level their lines are
        // kept as the file has them, so saving does not reset them.
        string[] oldLines = File.Exists(SettingsFilePath) ? File.ReadAllLines(SettingsFilePath) : new string[0];
        Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath));
        using (StreamWriter writer = new StreamWriter(SettingsFilePath, false))
        {
            void W(int id, object value)
            {
                writer.WriteLine(StringTable.Get(id) + separator + (value is double d ? d.ToString(CultureInfo.InvariantCulture) : Convert.ToString(value)));
            }
            void G(int level, int id, object value)
            {
                if (isLicensedVersion(level, false))
                {
                    W(id, value);
                    return;
                }
                foreach (string line in oldLines.Where(l => l.Split(KeyValueSeparator, 2)[0].Trim() == StringTable.Get(id)))
                {
                    writer.WriteLine(line);
                }
            }
            // Version 3 is the newest one LoadSettings2 reads without a warning.
            W(-2080720816, 3);
            W(-2080712856, currentTheme);
            W(-2080753315, auto);
            W(-2080753331, auto_store_image_part);
            W(-2080753345, auto_resize_image_part);
            W(-2080753392, ImageResolution);
            W(-2080753404, UseAlphaChannel);
            W(-2080753158, Flag1);
            W(-2080753200, Flag2);
            W(-2080753212, Flag3);
            foreach (int value in MultiChoiceValues) W(-2080753226, value);
            W(-2080753246, ThemeColor);
            W(-2080753256, ThemeAltColor);
            W(-2080753266, Theme2FileName);
            W(-2080753537, Theme3FileName);
            W(-2080753584, Flag4);
            W(-2080753596, Flag5);
            W(-2080753608, Flag6);
            W(-2080753620, Flag7);
            W(-2080753634, Value1);
            W(-2080753652, Flag8);
            W(-2080753412, Flag9);
            W(-2080753455, Text1);
            W(-2080753467, Number1);
            W(-2080753481, Flag10);
            W(-2080753494, Flag11);
            W(-2080753510, Value2);
            W(-2080753525, Flag12);
            W(-2080752794, Flag13);
            W(-2080752832, Text2);
            W(-2080752843, Flag14);
            W(-2080752853, Flag15);
            W(-2080752895, ReferenceDate);
            W(-2080752649, Value3);
            W(-2080752663, Value4);
            W(-2080752674, Flag16);
            W(-2080752717, Flag17);
            W(-2080752728, Flag18);
            W(-2080752738, Text3);
            W(-2080752753, Value5);
            W(-2080753025, Value6);
            W(-2080753072, Value7);
            W(-2080753057, Value8);
            W(-2080753073, Value9);
            W(-2080753119, Value10);
            W(-2080753136, Value11);
            W(-2080753152, Value12);
            W(-2080753138, Value13);
            W(-2080752899, Value14);
            W(-2080752914, Position1.X);
            W(-2080752958, Position1.Y);
            W(-2080752970, Position2.X);
            W(-2080752981, Position2.Y);
            W(-2080753024, Position3.X);
            W(-2080754315, Position3.Y);
            W(-2080754326, Position4.X);
            W(-2080754342, Position4.Y);
            W(-2080754358, Position5.X);
            W(-2080754376, Position5.Y);
            W(-2080754394, Position6.X);
            W(-2080754403, Position6.Y);
            W(-2080754188, Value15);
            W(-2080754202, Value16);
            W(-2080754216, Text4);
            W(-2080754256, Text5);
            W(-2080754258, Text6);
            W(-2080754292, Text7);
            W(-2080754583, Text8);
            W(-2080754596, Flag19);
            W(-2080754616, Flag20);
            W(-2080754632, Flag21);
            W(-2080754646, Flag22);
            W(-2080754657, Flag23);
            W(-2080754446, Text9);
            W(-2080754463, Flag24);
            W(-2080754480, Flag25);
            W(-2080754494, Flag26);
            W(-2080754512, Flag27);
            W(-2080754524, Flag28);
            W(-2080754538, Flag29);
            W(-2080754557, Flag30);
            W(-2080753801, Flag31);
            W(-2080753811, Value17);
            W(-2080753828, Value18);
            W(-2080753849, Value19);
            W(-2080753864, Value20);
            W(-2080753881, Value21);
            W(-2080753903, Value22);
            W(-2080753918, Value23);
            W(-2080753675, Value24);
            W(-2080753689, Value25);
            W(-2080753700, Value26);
            W(-2080753744, Value27);
            W(-2080753759, Value28);
            W(-2080753772, Value29);
            W(-2080753782, Value30);
            W(-2080754049, Value31);
            W(-2080754095, Text10);
            W(-2080754104, ReportMailer.SenderName);
            W(-2080754120, ReportMailer.SmtpHost);
            W(-2080754136, ReportMailer.SmtpPort);
            W(-2080754152, ReportMailer.TimeoutMinutes);
            W(-2080754165, ReportMailer.UseSsl);
            W(-2080753926, ReportMailer.SenderAddress);
            W(-2080753938, ReportMailer.SenderPassword);
            W(-2080753982, ReportMailer.AlternateRecipient);
            W(-2080753998, EscapeLineBreaks(ReportMailer.BulkRecipients));
            W(-2080754010, ReportMailer.RetryCount);
            W(-2080754047, ReportMailer.IntervalMinutes);
            W(-2080755334, ReportMailer.AttachLogFile);
            W(-2080755373, ReportMailer.VerboseLogging);
            W(-2080755379, Flag32);
            W(-2080755439, Flag33);
            W(-2080755211, Flag34);
            W(-2080755217, Flag35);
            W(-2080755256, Value32);
            W(-2080755296, Value33);
            W(-2080755305, Value34);
            W(-2080755313, Text11);
            W(-2080755615, Flag36);
            W(-2080755629, Text12);
            W(-2080755637, Flag37);
            W(-2080755672, Flag38);
            W(-2080755711, Value35);
            W(-2080755463, Value36);
            W(-2080755504, Value37);
            W(-2080755512, Value38);
            W(-2080755549, Value39);
            W(-2080755558, Value40);
            W(-2080754829, PrintJob.PrinterNames[0]);
            W(-2080754847, PrintJob.PrinterNames[1]);
            W(-2080754864, PrintJob.PrinterNames[2]);
            W(-2080754849, PrintJob.PrinterNames[3]);
            W(-2080754866, Flag39);
            W(-2080754906, Value41);
            W(-2080754919, PrintJob.DefaultMarginX);
            W(-2080754701, PrintJob.DefaultMarginY);
            W(-2080754707, LayoutDialog.Rows);
            W(-2080754749, LayoutDialog.Columns);
            W(-2080754759, LayoutDialog.Spacing);
            W(-2080754770, LayoutDialog.Margin);
            W(-2080754810, LayoutDialog.ColumnMajor);
            W(-2080755104, LayoutDialog.Placement);
            W(-2080755108, LayoutDialog.LayoutMode);
            W(-2080755145, Flag40);
            W(-2080755161, Text13);
            W(-2080755176, Text14);
            W(-2080755191, Flag41);
            W(-2080754956, Text15);
            W(-2080754973, Text16);
            W(-2080754981, Flag42);
            W(-2080755019, Value42);
            W(-2080755028, Text17);
            W(-2080755046, Flag43);
            W(-2080755065, Flag44);
            W(-2080764555, Value43);
            W(-2080764568, Flag45);
            W(-2080764582, Number2);
            W(-2080764623, Text18);
            W(-2080764632, Flag46);
            W(-2080764671, Value44);
            W(-2080764425, ModeIndex);
            W(-2080764437, Text19);
            W(-2080764453, Value45);
            W(-2080764469, Flag47);
            W(-2080764481, Flag48);
            W(-2080764526, Text20);
            W(-2080764540, Flag49);
            W(-2080764810, ProcessGuard.AutoStartEnabled);
            W(-2080764824, ProcessGuard.SilentMode);
            W(-2080764861, Flag50);
            W(-2080764875, Value46 == 2);
            W(-2080764890, Value46);
            W(-2080764899, Value47);
            W(-2080764913, Flag51);
            W(-2080764702, Flag52);
            W(-2080764718, Flag53);
            W(-2080764732, Flag54);
            W(-2080764767, Flag55);
            W(-2080764770, Flag56);
            W(-2080764038, Number3);
            W(-2080764054, Value48);
            W(-2080764071, Value49);
            W(-2080764085, Flag57);
            W(-2080764103, Number4);
            W(-2080764118, Flag58);
            W(-2080764158, Flag59);
            W(-2080763910, Flag60);
            W(-2080763949, Value50);
            W(-2080763960, Flag61);
            foreach (string pay in paySettings) W(-2080756262, pay);
            for (int i = 0; i < ActionCodes.Count; i++) W(-2080763975, (int)ActionCodes[i] + "\u00ff" + ActionLabels[i]);
            // The texts typed over built-in ones (TextOverrides), each on a line under its text id.
            foreach (TextOverride text in TextOverrides.Where(t => t.Text != string.Empty)) writer.WriteLine(text.Id + separator + EscapeLineBreaks(text.Text));
            W(-2080763991, StatusManager.RetryCount);
            W(-2080764032, StatusManager.PollIntervalMs);
            W(-2080764300, StatusManager.PipeTimeoutSeconds);
            W(-2080764315, StatusManager.InitialDelayMs);
            W(-2080764327, StatusManager.ShortDelayMs);
            W(-2080764338, StatusManager.TickIntervalMs);
            W(-2080764382, StatusManager.ForceRefresh);
            W(-2080764391, StatusManager.ShowWarnings);
            W(-2080764403, StatusManager.LongDelayMs);
            W(-2080764191, StatusManager.MediumDelayMs);
            W(-2080764203, StatusManager.WorkingFolder);
            W(-2080764217, StatusManager.PipeDelayMs);
            G(1, -2080764231, Flag62);
            G(1, -2080764271, Flag63);
            G(1, -2080764279, Flag64);
            G(1, -2080765594, Flag65);
            G(1, -2080765632, Flag66);
            G(1, -2080765639, Text21);
            G(1, -2080765656, Flag67);
            G(1, -2080765693, Flag68);
            G(1, -2080765452, Flag69);
            G(1, -2080765462, Flag70);
            G(2, -2080765474, ReportMailer.SendOnFailure);
            G(2, -2080765520, PrintJob.isRotationEnabled);
            G(2, -2080765534, PrintJob.rotationMode);
            G(2, -2080765548, Flag71);
            G(2, -2080765563, Value51);
            G(2, -2080765834, Value52);
            G(2, -2080765849, Flag72);
            G(2, -2080765864, Value53);
            G(2, -2080765879, Value54);
            G(3, -2080765894, StatusManager.AutoLaunch);
            G(3, -2080765907, StatusManager.AutoClose);
            G(3, -2080765925, StatusManager.UseProgramFilesInstall);
            G(3, -2080765943, StatusManager.ShowStatusAlways);
            G(3, -2080765703, StatusManager.ShowStatusOnStart);
            G(3, -2080765719, StatusManager.EnableLogging);
            if (isLicensedVersion(3, false))
            {
                foreach (string price in PriceEntries.Where(p => p != priceFromText11)) W(-2080765731, price);
            }
            else
            {
                G(3, -2080765731, null);
            }
            G(99, -2080765746, IsEnabled);
            G(99, -2080765790, ConfigDirectory);
            G(99, -2080765798, Flag73);
            G(99, -2080765809, Text22);
        }
        SettingsChanged = false;
    }

    /// <summary>
    /// No start-option key is known (the settings keys are hidden strings and no other file names
    /// one), so this handles none and every key goes on to the list in LoadSettings2.
    /// </summary>
    private static bool startOptionAction(string[] keyValue, int intValue, bool boolValue)
    {
        return false;
    }

    /// <summary>
    /// Keeps pay line number slot as read, so SaveSettings writes it back in the same place.
    /// </summary>
    private static void ApplyPaySetting(string value, int slot)
    {
        while (paySettings.Count <= slot)
        {
            paySettings.Add(string.Empty);
        }
        paySettings[slot] = value;
    }

    /// <summary>
    /// Normalises a recipient list saved with EscapeLineBreaks: its line breaks turned back (UnescapeLineBreaks), entries split
    /// at ';' or ',', trimmed, empty ones dropped, joined again with ';'.
    /// </summary>
    private static string ParseRecipients(string text)
    {
        return string.Join(";", UnescapeLineBreaks(text).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).Where(r => r != string.Empty));
    }

    /// <summary>
    /// The action choices used when the settings file has none: one per menu entry, labelled
    /// with the menu's texts 124 to 133.
    /// </summary>
    private static void AddDefaultActions()
    {
        for (int i = 0; i < 10; i++)
        {
            ActionCodes.Add(ActionCode.Menu_Item_1 + i);
            ActionLabels.Add(LocalizationHelper.GetString(124 + i));
        }
    }

    /// <summary>
    /// Reads a decimal written with either a point or a comma; text that is no number gives 0.
    /// </summary>
    public static double ParseDouble(string text)
    {
        double value;
        double.TryParse((text ?? string.Empty).Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        return value;
    }

    /// <summary>
    /// The value stored for key (case-insensitive) by LoadSettings3 or LoadLanguage, or empty.
    /// </summary>
    public static string bmz(string key)
    {
        string value;
        return Values.TryGetValue((key ?? string.Empty).ToLower(), out value) ? value : string.Empty;
    }

    /// <summary>
    /// Saves what the designer changed (settings, lists or pages) before the window closes.
    /// </summary>
    public static void SaveDesignState()
    {
        if (SettingsChanged || ListsChanged || PagesDirty)
        {
            SaveSettings();
            ListsChanged = false;
            PagesDirty = false;
        }
    }

    #endregion

    #region Licence

    /// <summary>
    /// The licence level held in a saved licence file: its serial, decoded as ActivationForm does.
    /// </summary>
    public static int ReadLicenseLevel(string fileText)
    {
        return DecodeCameraCount((fileText ?? string.Empty).Trim());
    }

    /// <summary>
    /// Turns a typed serial into the licensed camera count. The decoding is the maker's licence
    /// algorithm, which is not part of this source, so every serial is refused (0).
    /// </summary>
    public static int DecodeCameraCount(string serial)
    {
        return 0;
    }

    /// <summary>
    /// Stores the serial in the licence file, hidden and marked as a system file (ActivationForm
    /// clears those attributes before deleting it).
    /// </summary>
    public static void SaveSerialNumber(string serial)
    {
        if (File.Exists(LicenseFilePath))
        {
            File.SetAttributes(LicenseFilePath, FileAttributes.Normal);
        }
        File.WriteAllText(LicenseFilePath, serial);
        File.SetAttributes(LicenseFilePath, FileAttributes.Hidden | FileAttributes.System);
    }

    /// <summary>
    /// The saved serial, split into its six groups of three when grouped; empty without one.
    /// </summary>
    public static string GetSerialNumberText(bool grouped)
    {
        if (!File.Exists(LicenseFilePath))
        {
            return string.Empty;
        }
        string serial = File.ReadAllText(LicenseFilePath).Trim();
        if (!grouped)
        {
            return serial;
        }
        List<string> groups = new List<string>();
        for (int i = 0; i < serial.Length; i += 3)
        {
            groups.Add(serial.Substring(i, Math.Min(3, serial.Length - i)));
        }
        return string.Join("-", groups);
    }

    /// <summary>
    /// The camera count as text; with the licence kind, followed by the text ActivationForm shows
    /// for an alternate or a standard licence.
    /// </summary>
    public static string GetCameraCountText(int count, bool withLicenceKind)
    {
        string text = count.ToString();
        if (withLicenceKind)
        {
            text = text + " " + LocalizationHelper.GetString(IsAlternateLicense ? 458 : 459);
        }
        return text;
    }

    /// <summary>
    /// Draws one frame per licensed camera, side by side, into the picture box.
    /// </summary>
    public static void ShowCameraLayoutImage(PictureBox pictureBox, int count)
    {
        int width = Math.Max(1, pictureBox.Width);
        int height = Math.Max(1, pictureBox.Height);
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
        using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.White, 2f))
        {
            int cell = width / Math.Max(1, count);
            for (int i = 0; i < count; i++)
            {
                graphics.DrawRectangle(pen, i * cell + 4, height / 4, cell - 8, height / 2);
            }
        }
        pictureBox.Image = bitmap;
    }

    /// <summary>
    /// The edition check: true when the licence level reaches level. When refused and asked to,
    /// tells the user that the feature needs a licence. No setting or file passes this check
    /// while DecodeCameraCount refuses every serial.
    /// </summary>
    public static bool IsFeatureEnabled(int level, bool showMessage)
    {
        if (LicenseLevel >= level)
        {
            return true;
        }
        if (showMessage)
        {
            MessageDialog.Show(LocalizationHelper.GetString(457), false, false);
        }
        return false;
    }

    public static bool IsEditionEnabled(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);
    public static bool HasFeature(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);
    public static bool CheckEdition(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);
    public static bool ConfirmAccess(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);
    public static bool bmp(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);
    public static bool isLicensedVersion(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);
    public static bool IsProgramOn(int level, bool showMessage) => IsFeatureEnabled(level, showMessage);

    #endregion

    #region Text

    /// <summary>
    /// The first length characters; the whole text when it is shorter.
    /// </summary>
    public static string Left(string text, int length)
    {
        return text.Length <= length ? text : text.Substring(0, length);
    }

    /// <summary>
    /// The text after its first start characters (empty when it is not longer).
    /// </summary>
    public static string Right(string text, int start)
    {
        return text.Length <= start ? string.Empty : text.Substring(start);
    }

    /// <summary>
    /// length characters from the zero-based start, cut at the end of the text.
    /// </summary>
    public static string Mid(string text, int start, int length)
    {
        return start >= text.Length ? string.Empty : text.Substring(start, Math.Min(length, text.Length - start));
    }

    /// <summary>
    /// The last length characters; the whole text when it is shorter.
    /// </summary>
    public static string bmq(string text, int length)
    {
        return text.Length <= length ? text : text.Substring(text.Length - length);
    }

    public static string GetPrefix(string text, int length) => Left(text, length);
    public static string RemovePrefix(string text, int start) => Right(text, start);
    public static string FormatName(string text, int start) => Right(text, start);
    public static string MakeTransPicName(string text, int start) => Right(text, start);

    /// <summary>
    /// Field number field of entry index, the fields being separated by FieldSeparator; empty when
    /// the entry has fewer fields.
    /// </summary>
    public static string GetItemString(string[] items, int index, int field)
    {
        string[] fields = (items[index] ?? string.Empty).Split(new[] { FieldSeparator }, StringSplitOptions.None);
        return field < fields.Length ? fields[field] : string.Empty;
    }

    /// <summary>
    /// The fields of a small data file (sizes, offsets, flags): separated by commas or line breaks
    /// and trimmed.
    /// </summary>
    public static string[] fxp(string text)
    {
        return text.Split(new[] { ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).ToArray();
    }

    /// <summary>
    /// Line breaks as the literal \n used on one-line attributes; UnescapeLineBreaks turns them back.
    /// </summary>
    public static string EscapeLineBreaks(string text)
    {
        return (text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", @"\n");
    }

    public static string UnescapeLineBreaks(string text)
    {
        return (text ?? string.Empty).Replace(@"\n", Environment.NewLine);
    }

    /// <summary>
    /// The text an element bound to code shows: its own text with literal \n as line breaks, or,
    /// when that is empty, the label stored for the code among the action choices.
    /// </summary>
    public static string GetActionText(string text, ActionCode code)
    {
        int index = ActionCodes.IndexOf(code);
        if (string.IsNullOrEmpty(text) && index > -1 && index < ActionLabels.Count)
        {
            text = ActionLabels[index];
        }
        return UnescapeLineBreaks(text);
    }

    public static bool IsValidEmail(string text)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(text ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    /// <summary>
    /// The text for text id: the user's override when one is set, else the translated default.
    /// </summary>
    public static string bmt(int id)
    {
        int index = FindTextOverrideIndex(id);
        return TextOverrides[index].Text != string.Empty ? TextOverrides[index].Text : GetDefaultText(id);
    }

    public static string BuildPlaceholderText(int id) => bmt(id);
    public static string GetTemplateText(int id) => bmt(id);

    public static string GetDefaultText(int id)
    {
        return LocalizationHelper.GetString(id);
    }

    /// <summary>
    /// The position of text id among the overrides; an id seen for the first time gets an empty
    /// override, so the editor always has an entry to write to.
    /// </summary>
    public static int FindTextOverrideIndex(int id)
    {
        int index = TextOverrides.FindIndex(t => t.Id == id);
        if (index == -1)
        {
            TextOverrides.Add(new TextOverride { Id = id, Text = string.Empty });
            index = TextOverrides.Count - 1;
        }
        return index;
    }

    /// <summary>
    /// The position of text id among the editable texts, added with its default text as caption
    /// the first time it is asked for.
    /// </summary>
    public static int FindTextResourceIndex(int id)
    {
        int index = TextResources.FindIndex(t => t.Id == id);
        if (index == -1)
        {
            TextResources.Add(new TextResource { Id = id, Caption = GetDefaultText(id) });
            index = TextResources.Count - 1;
        }
        return index;
    }

    public static string GetProductName(bool withEdition)
    {
        if (withEdition && EditionNames != null && EditionIndex > -1 && EditionIndex < EditionNames.Length)
        {
            return ProgramName + " " + EditionNames[EditionIndex];
        }
        return ProgramName;
    }

    public static string GetTitlePrefix(bool withEdition) => GetProductName(withEdition);

    /// <summary>
    /// Shows the product name in the kiosk's status line, or clears it.
    /// </summary>
    public static void UpdateStatus(bool withEdition, bool clear)
    {
        if (StatusText != null)
        {
            StatusText.Text = clear ? string.Empty : GetTitlePrefix(withEdition);
        }
    }

    #endregion

    #region Files and folders

    /// <summary>
    /// Creates the folder when it is missing; false when it does not exist afterwards.
    /// </summary>
    public static bool bmt(string folder)
    {
        try
        {
            Directory.CreateDirectory(folder);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static bool EnsureFolder(string folder) => bmt(folder);
    public static bool CreateTriplePath(string folder) => bmt(folder);

    /// <summary>
    /// Deletes every file in the folder and its subfolders; a file that cannot be deleted stays.
    /// </summary>
    public static void fys(string folder)
    {
        if (!Directory.Exists(folder))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
        {
            DeleteFile(file);
        }
    }

    /// <summary>
    /// Deletes the file if it exists, read-only or hidden ones too; a locked file stays.
    /// </summary>
    public static void DeleteFile(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }
        catch (Exception ex)
        {
            WriteLog(0, 1, path + ": " + ex.Message);
        }
    }

    /// <summary>
    /// Copies a file, creating the target folder; a failure is logged and gives false.
    /// </summary>
    public static bool TryCopyFile(string source, string target, bool overwrite = false)
    {
        try
        {
            string folder = Path.GetDirectoryName(target);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.Copy(source, target, overwrite);
            return true;
        }
        catch (Exception ex)
        {
            WriteLog(0, 1, source + ": " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// The files of folder matching pattern, which may list several patterns separated by ';' or
    /// '|'. order 0 sorts by name, any other value newest first. A missing folder gives none.
    /// </summary>
    public static string[] GetFiles(string folder, string pattern, SearchOption option, int order)
    {
        if (!Directory.Exists(folder))
        {
            return new string[0];
        }
        IEnumerable<string> files = pattern.Split(new[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries)
            .SelectMany(p => Directory.GetFiles(folder, p.Trim(), option)).Distinct();
        return (order == 0 ? files.OrderBy(f => f) : files.OrderByDescending(File.GetLastWriteTime)).ToArray();
    }

    public static string[] FindFiles(string folder, string pattern, SearchOption option, int order) => GetFiles(folder, pattern, option, order);

    /// <summary>
    /// Lets the user pick files starting in folder, which then becomes the folder of the first
    /// pick. Null when cancelled.
    /// </summary>
    public static string[] PickFiles(ref string folder, string filter, bool multiple)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.InitialDirectory = folder;
            dialog.Filter = filter;
            dialog.Multiselect = multiple;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            folder = Path.GetDirectoryName(dialog.FileNames[0]) + Path.DirectorySeparatorChar;
            return dialog.FileNames;
        }
    }

    /// <summary>
    /// A new unique path in the temporary folder (TempFolder), without extension.
    /// </summary>
    public static string NewTempPath()
    {
        Directory.CreateDirectory(TempFolder);
        return TempFolder + Guid.NewGuid().ToString("N");
    }

    public static string CreateTempFile() => NewTempPath() + ".tmp";

    /// <summary>
    /// Free space on the folder's drive in decimal gigabytes; 0 when the drive cannot be read.
    /// </summary>
    public static long fxu(string folder)
    {
        try
        {
            return (long)(new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace / 1000000000.0);
        }
        catch
        {
            return 0L;
        }
    }

    /// <summary>
    /// True when the file can be opened for exclusive reading, i.e. nothing is still writing it.
    /// </summary>
    public static bool IsFileReady(string path)
    {
        try
        {
            using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    // The kinds the exported gallery's viewer shows (003_Viewer MainWindow.Window_Loaded).
    private static readonly string[] imageExtensions = { ".jpg", ".png", ".bmp", ".gif" };
    private static readonly string[] videoExtensions = { ".avi", ".wmv", ".mov", ".mp4" };

    public static bool IsImageFile(string path) => imageExtensions.Contains(Path.GetExtension(path).ToLower());
    public static bool IsVideoFile(string path) => videoExtensions.Contains(Path.GetExtension(path).ToLower());

    /// <summary>
    /// A random file from folder, or empty when the folder is missing or empty.
    /// </summary>
    public static string GetRandomSoundPath(string folder)
    {
        string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        return files.Length == 0 ? string.Empty : files[random.Next(files.Length)];
    }

    /// <summary>
    /// The lines of the list file named listName in FilesPath; none when there is no such file.
    /// </summary>
    public static IEnumerable<string> GetListItems(string listName)
    {
        string file = FilesPath + listName + ".txt";
        return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Trim() != string.Empty) : Enumerable.Empty<string>();
    }

    /// <summary>
    /// Notes a finished file of the given kind for the session; ClearList forgets them.
    /// </summary>
    public static void RegisterFile(string path, int kind)
    {
        if (Records == null)
        {
            Records = new List<string>();
        }
        Records.Add(kind + Separator + path);
    }

    public static void FinalizeFile(string path, int kind) => RegisterFile(path, kind);

    public static void ClearList()
    {
        if (Records != null)
        {
            Records.Clear();
        }
    }

    #endregion

    #region Images

    /// <summary>
    /// Loads an image without keeping its file open; it keeps its own pixel format and file
    /// format. copy gives a new 32-bit bitmap instead, which can be drawn on.
    /// </summary>
    public static System.Drawing.Image LoadImage(string path, bool copy = false)
    {
        // The image reads from the memory stream for as long as it lives, so the stream stays open.
        System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        if (!copy)
        {
            return image;
        }
        using (image)
        {
            return new System.Drawing.Bitmap(image);
        }
    }

    /// <summary>
    /// Saves an image in format; JPEG files get the given quality (0 to 100).
    /// </summary>
    public static void SaveImageAs(System.Drawing.Image image, string target, ImageFormat format, long quality)
    {
        ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == format.Guid);
        if (format.Guid == ImageFormat.Jpeg.Guid && codec != null)
        {
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                image.Save(target, codec, parameters);
            }
        }
        else
        {
            image.Save(target, format);
        }
    }

    /// <summary>
    /// Writes source scaled to width by height into target (which may be source itself). With
    /// keepAspect the image is fitted inside that box; without, it is stretched to it. Unless
    /// enlarge is set, an image already inside the box keeps its size. A null format keeps the
    /// source's format.
    /// </summary>
    public static void ResizeImage(string source, string target, int width, int height, ImageFormat format = null, bool keepAspect = true, long quality = 100L, bool enlarge = false)
    {
        using (System.Drawing.Image image = LoadImage(source, false))
        {
            double newWidth = width;
            double newHeight = height;
            if (keepAspect)
            {
                FitSize(image.Width, image.Height, width, height, out newWidth, out newHeight);
            }
            if (!enlarge && image.Width <= width && image.Height <= height)
            {
                newWidth = image.Width;
                newHeight = image.Height;
            }
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Math.Max(1, (int)Math.Round(newWidth)), Math.Max(1, (int)Math.Round(newHeight))))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }
                SaveImageAs(bitmap, target, format ?? image.RawFormat, quality);
            }
        }
    }

    public static void MakeRszFile(string source, string target, int width, int height, ImageFormat format, bool keepAspect, long quality, bool enlarge) => ResizeImage(source, target, width, height, format, keepAspect, quality, enlarge);
    public static void SaveResizedImage(string source, string target, int width, int height, ImageFormat format = null, bool keepAspect = true, long quality = 100L, bool enlarge = false) => ResizeImage(source, target, width, height, format, keepAspect, quality, enlarge);

    /// <summary>
    /// Writes source turned clockwise by angle (90, 180 or 270 degrees) into target, as JPEG with
    /// the given quality when jpeg is set, else in the source's format.
    /// </summary>
    public static void RotateImage(string source, string target, int angle, bool jpeg, int quality)
    {
        using (System.Drawing.Image image = LoadImage(source, false))
        {
            ImageFormat format = jpeg ? ImageFormat.Jpeg : image.RawFormat;
            image.RotateFlip(angle == 90 ? System.Drawing.RotateFlipType.Rotate90FlipNone : angle == 180 ? System.Drawing.RotateFlipType.Rotate180FlipNone : angle == 270 ? System.Drawing.RotateFlipType.Rotate270FlipNone : System.Drawing.RotateFlipType.RotateNoneFlipNone);
            SaveImageAs(image, target, format, quality);
        }
    }

    /// <summary>
    /// Writes the file again in format as a 24-bit image, dropping an alpha channel.
    /// </summary>
    public static void ConvertImageFile(string path, ImageFormat format)
    {
        using (System.Drawing.Image image = LoadImage(path, false))
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.Clear(System.Drawing.Color.White);
                graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            }
            bitmap.Save(path, format);
        }
    }

    public static void FixImageFile(string path, ImageFormat format) => ConvertImageFile(path, format);

    /// <summary>
    /// Draws over source what the live view draws (CaptureSession.ProcessFrame): OverlayImage
    /// stretched while the frame is on, then the ink; writes the result into target as JPEG.
    /// </summary>
    public static void ApplyOverlay(string source, string target)
    {
        using (System.Drawing.Image image = LoadImage(source, true))
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image))
            {
                if (CaptureSession.overlayActive && OverlayImage != null)
                {
                    graphics.DrawImage(OverlayImage, 0, 0, image.Width, image.Height);
                }
                InkOverlay.Paint(graphics, image.Width, image.Height);
            }
            SaveImageAs(image, target, ImageFormat.Jpeg, 100L);
        }
    }

    /// <summary>
    /// Fits a width by height area inside maxWidth by maxHeight, keeping its proportions.
    /// </summary>
    public static void FitSize(double width, double height, double maxWidth, double maxHeight, out double fitWidth, out double fitHeight)
    {
        double scale = Math.Min(maxWidth / width, maxHeight / height);
        fitWidth = width * scale;
        fitHeight = height * scale;
    }

    public static void FitSize(double width, double height, double maxWidth, double maxHeight, out int fitWidth, out int fitHeight)
    {
        double w, h;
        FitSize(width, height, maxWidth, maxHeight, out w, out h);
        fitWidth = (int)w;
        fitHeight = (int)h;
    }

    public static void FitToAspectRatio(double width, double height, double maxWidth, double maxHeight, out double fitWidth, out double fitHeight) => FitSize(width, height, maxWidth, maxHeight, out fitWidth, out fitHeight);
    public static void GetResizedImageSize(double width, double height, double maxWidth, double maxHeight, out double fitWidth, out double fitHeight) => FitSize(width, height, maxWidth, maxHeight, out fitWidth, out fitHeight);

    /// <summary>
    /// The program's logo for its forms.
    /// </summary>
    public static System.Drawing.Image GetLogoImage() => ImageResources.GetLogo();

    public static System.Drawing.Image GetAppIcon()
    {
        return System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath).ToBitmap();
    }

    public static System.Drawing.Color ToDrawingColor(System.Windows.Media.Color color)
    {
        return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    public static System.Windows.Media.Color ToMediaColor(System.Drawing.Color color)
    {
        return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    /// <summary>
    /// Re-reads ScreenImage from CurrentScreenFile (none when that file is missing); keepCurrent
    /// keeps an image already loaded.
    /// </summary>
    public static void LoadScreenImage(bool keepCurrent, bool copy)
    {
        if (keepCurrent && ScreenImage != null)
        {
            return;
        }
        ScreenImage = File.Exists(CurrentScreenFile) ? LoadImage(CurrentScreenFile, copy) : null;
    }

    #endregion

    #region Frame sizes

    // The stored frame sizes: the primary (video) one from CaptureSize, the secondary (photo) one from
    // PreviewSize, both split into blo/blp and blq/blr by SaveResolutionSettings.
    public static int fwi() => blo;
    public static int fwm() => blp;
    public static int fws() => blq;
    public static int fww() => blr;
    public static int GetPrimaryWidth() => fwi();
    public static int GetPrimaryHeight() => fwm();
    public static int GetSecondaryWidth() => fws();
    public static int GetSecondaryHeight() => fww();
    public static int GetVideoWidth() => fwi();
    public static int GetVideoHeight() => fwm();
    public static int GetPhotoWidth() => fws();
    public static int GetPhotoHeight() => fww();
    public static int GetCropWidth() => fwi();
    public static int GetCropHeight() => fwm();
    public static int GetOutputWidth() => fws();
    public static int GetOutputHeight() => fww();

    #endregion

    #region Log

    /// <summary>
    /// Appends a line "time category severity text" to the program's log file in azq; a log that
    /// cannot be written is skipped.
    /// </summary>
    public static void WriteLog(int category, int severity, string text)
    {
        try
        {
            File.AppendAllText(azq + ProgramName + ".log", DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + "\t" + category + "\t" + severity + "\t" + text + Environment.NewLine);
        }
        catch
        {
        }
    }

    public static void AddLogEntry(int category, int severity, string text) => WriteLog(category, severity, text);
    public static void LogEvent(int category, int severity, string text) => WriteLog(category, severity, text);

    #endregion

    #region Dialogs, help and other programs

    /// <summary>
    /// Opens help topic id in the help file beside the program.
    /// </summary>
    public static void ShowHelp(int topic)
    {
        Help.ShowHelp(null, aws + ProgramName + ".chm", HelpNavigator.TopicId, topic.ToString());
    }

    public static void ShowHelpTopic(int topic) => ShowHelp(topic);

    /// <summary>
    /// Opens page under the download base (atp) through the shell.
    /// </summary>
    public static void OpenWebsite(string page)
    {
        Process.Start(atp + page);
    }

    /// <summary>
    /// No update source is known to the program, so the website is opened for the user to check;
    /// nothing is applied here (false).
    /// </summary>
    public static bool CheckForUpdate(bool silent)
    {
        if (!silent)
        {
            OpenWebsite(string.Empty);
        }
        return false;
    }

    /// <summary>
    /// Starts the program (or document) named by command, maximised or hidden when asked; a
    /// failure is logged.
    /// </summary>
    public static void RunProgram(string command, bool maximized, bool hidden)
    {
        ProcessStartInfo info = new ProcessStartInfo(command);
        info.UseShellExecute = true;
        info.WindowStyle = hidden ? ProcessWindowStyle.Hidden : maximized ? ProcessWindowStyle.Maximized : ProcessWindowStyle.Normal;
        try
        {
            Process.Start(info);
        }
        catch (Exception ex)
        {
            WriteLog(0, 1, command + ": " + ex.Message);
        }
    }

    /// <summary>
    /// The whole number typed in box, kept between minimum and maximum; text that is no number
    /// gives minimum.
    /// </summary>
    public static int ReadClampedInt(TextBox box, int minimum, int maximum)
    {
        int value;
        if (!int.TryParse(box.Text.Trim(), out value))
        {
            return minimum;
        }
        return Math.Max(minimum, Math.Min(maximum, value));
    }

    /// <summary>
    /// Fills combo with the device list (one entry a line) and selects entry selected.
    /// </summary>
    public static void FillDeviceComboBox(ComboBox combo, string items, int selected)
    {
        combo.Items.Clear();
        foreach (string item in (items ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            combo.Items.Add(item);
        }
        if (selected >= 0 && selected < combo.Items.Count)
        {
            combo.SelectedIndex = selected;
        }
    }

    /// <summary>
    /// True when display number index (0 = the first) is connected.
    /// </summary>
    public static bool ScreenExists(int index, bool showMessage)
    {
        return Screen.AllScreens.Length > index;
    }

    /// <summary>
    /// True when printer index is enabled, shows no error and has fewer than maxJobs jobs waiting.
    /// </summary>
    public static bool CheckPrinter(int index, int maxJobs)
    {
        string name = Printers[index];
        if (PrintJob.IsPrinterDisabled(name) || PrintJob.HasPrinterError(name))
        {
            return false;
        }
        try
        {
            using (System.Printing.LocalPrintServer server = new System.Printing.LocalPrintServer())
            using (System.Printing.PrintQueue queue = server.GetPrintQueue(name))
            {
                return queue.NumberOfJobs < maxJobs;
            }
        }
        catch
        {
            return true;
        }
    }

    public static void PrintImage(string file, int count)
    {
        new PrintJob(file, count, true, false);
    }

    #endregion

    #region Kiosk screens

    /// <summary>
    /// The font the kiosk texts use and are measured in.
    /// </summary>
    private static void ApplyFont(string fontName)
    {
        FontName = fontName;
        DefaultFont = fontName;
    }

    /// <summary>
    /// The kiosk's colours follow the theme colours read from the settings; the texts take TextColor.
    /// </summary>
    private static void InitializeColors()
    {
        BackgroundColor = ThemeColor;
    }

    private static void InitializeTimers()
    {
        CountdownDelay = DefaultCountdownDelay;
    }

    /// <summary>
    /// The size text takes in the kiosk font; size 0 stands for DefaultFontSize.
    /// </summary>
    public static System.Windows.Size MeasureText(string text, double size, bool bold)
    {
        System.Windows.Media.FormattedText formatted = new System.Windows.Media.FormattedText(
            text ?? string.Empty,
            CultureInfo.CurrentCulture,
            System.Windows.FlowDirection.LeftToRight,
            new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily(FontName ?? DefaultFont), System.Windows.FontStyles.Normal, bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal),
            size > 0 ? size : (DefaultFontSize > 0 ? DefaultFontSize : 12.0),
            System.Windows.Media.Brushes.Black,
            1.0);
        return new System.Windows.Size(formatted.WidthIncludingTrailingWhitespace, formatted.Height);
    }

    public static System.Windows.Size MeasureString(string text, double size) => MeasureText(text, size, false);

    /// <summary>
    /// The size of text id as an element bound to code shows it; useOffset shifts the id by the
    /// screen mode's offset (ayy), as the text element does.
    /// </summary>
    public static System.Windows.Size MeasureLabel(int id, bool useOffset, ActionCode code, double size, bool bold)
    {
        return MeasureText(GetActionText(bmt(useOffset ? id + ayy : id), code), size, bold);
    }

    /// <summary>
    /// Adds a button for code: its icon (unless iconKind is None) with text id beside it, or the
    /// text alone. An x or y of -1 reuses LayoutX or LayoutY; a y of -2 puts the button on the
    /// bottom row. LayoutX and LayoutY are left at the button's place for the next one.
    /// </summary>
    private static void AddButton(double x, double y, ActionCode code, int id, ElementKind iconKind, ElementKind textKind)
    {
        if (x == -1)
        {
            x = LayoutX;
        }
        if (y == -1)
        {
            y = LayoutY;
        }
        else if (y == -2)
        {
            y = ScreenHeight - ButtonSize - ButtonSpacing;
        }
        LayoutX = x;
        LayoutY = y;
        TextSize = MeasureLabel(id, false, code, 0, false);
        if (iconKind == ElementKind.None)
        {
            Screens.AddText(textKind, id, false, string.Empty, x, y + (ButtonSize - TextSize.Height) / 2, TextSize.Width, TextSize.Height, 0, 4, false, code);
            return;
        }
        Screens.AddImageButton(iconKind, MenuImageStyle, string.Empty, code, x, y, ButtonSize, ButtonSize);
        Screens.AddText(textKind, id, false, string.Empty, x + ButtonSize + 10d, y + (ButtonSize - TextSize.Height) / 2, TextSize.Width, TextSize.Height, 0, 3, false, code);
    }

    /// <summary>
    /// Adds the small corner buttons asked for (Home top left, Back bottom left, Next bottom right,
    /// Skip top right) and commits the screen.
    /// </summary>
    private static void AddNavigationButtons(bool home, bool back, bool next, bool skip)
    {
        double size = ButtonSize / 2;
        double margin = 10 * ScaleFactor;
        if (home)
        {
            Screens.AddImageButton(ElementKind.Generic, MenuImageStyle, string.Empty, ActionCode.Home, margin, margin, size, size);
        }
        if (back)
        {
            Screens.AddImageButton(ElementKind.Generic, MenuImageStyle, string.Empty, ActionCode.Back, margin, ScreenHeight - size - margin, size, size);
        }
        if (next)
        {
            Screens.AddImageButton(ElementKind.Generic, MenuImageStyle, string.Empty, ActionCode.Next, ScreenWidth - size - margin, ScreenHeight - size - margin, size, size);
        }
        if (skip)
        {
            Screens.AddImageButton(ElementKind.Generic, MenuImageStyle, string.Empty, ActionCode.Skip, ScreenWidth - size - margin, margin, size, size);
        }
        Screens.CommitScreen();
    }

    /// <summary>
    /// The logo (LogoFile) in the top right corner of the screen being built, when it exists.
    /// </summary>
    private static void AddCommonElements()
    {
        if (File.Exists(LogoFile))
        {
            Screens.AddPicture(ElementKind.Decoration, LogoFile, ScreenWidth - ButtonSize - 10 * ScaleFactor, 10 * ScaleFactor, ButtonSize, ButtonSize, false, 0);
        }
    }

    /// <summary>
    /// The area of a picker grid. The keyboard panel spans the width in six columns; the sticker
    /// and frame pickers take the side the preview leaves free, three by three, between the
    /// caption and the bottom button row.
    /// </summary>
    private static void SetGridArea(bool keyboard)
    {
        double margin = 20 * ScaleFactor;
        if (keyboard)
        {
            GridLeft = margin;
            GridWidth = ScreenWidth - 2 * margin;
            GridColumns = 6;
            GridRows = 1;
        }
        else
        {
            GridLeft = (PreviewLeft + PreviewWidth / 2d < HalfWidth) ? PreviewLeft + PreviewWidth + margin : margin;
            GridWidth = Math.Max(ButtonSize, ScreenWidth - PreviewWidth - 3 * margin);
            GridColumns = 3;
            GridRows = 3;
        }
        GridTop = TitleTop + TextSize.Height;
        GridHeight = Math.Max(ButtonSize, ScreenHeight - GridTop - ButtonSize - 2 * margin);
    }

    /// <summary>
    /// Gives the picker screen being built its paging buttons under the grid, Previous and More
    /// (HandleCommand turns the grid's pages with them, ApplyStepRules hides them when one page
    /// holds every entry); a picker screen loaded without More gets them this way too (bmr,
    /// LoadLayout).
    /// </summary>
    private static void RestoreSelections()
    {
        double size = ButtonSize / 2;
        Screens.AddImageButton(ElementKind.Generic, MenuImageStyle, string.Empty, ActionCode.Previous, GridLeft, GridTop + GridHeight, size, size);
        Screens.AddImageButton(ElementKind.Generic, MenuImageStyle, string.Empty, ActionCode.More, GridLeft + GridWidth - size, GridTop + GridHeight, size, size);
    }

    public static void bmr() => RestoreSelections();

    /// <summary>
    /// The photo's filter screen, which ApplyStepRules and the kiosk read as such: the photo just
    /// taken (picture slot 1) beside the filter picker, whose entries are the filter numbers that
    /// HandleCommand parses into copyIndex (0 keeps the photo as taken, 1 to 19 are ImageFilters'
    /// filters), applied when the screen is left; then the preview of the recording.
    /// </summary>
    private static void BuildVideoScreens()
    {
        Screens.AddScreen(StringTable.Get(-2080723296), ItemKind.Normal, Alignment.Center, BackgroundName, 60, 0, true, true, true);
        Screens.AddPicture(ElementKind.Generic, string.Empty, PreviewLeft, PreviewTop, PreviewWidth, PreviewHeight, FrameStyle, 1);
        SetGridArea(false);
        TextBlock2 filters = Screens.AddTextGrid(ElementKind.Lasy_Eye_Number, GridLeft, GridTop, GridWidth, GridHeight);
        filters.ItemType = ItemKind.Phototargetb;
        filters.SetEntries(Enumerable.Range(0, 20).Select(n => n.ToString()).ToList(), false);
        filters.SetColumns(4);
        filters.SetRows(5);
        AddButton(HalfWidth + (170 * ScaleFactor), -2, ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
        AddNavigationButtons(true, true, false, false);

        Screens.AddScreen(StringTable.Get(-2080724733), ItemKind.Normal, Alignment.Center, BackgroundName, 60, 0, true, true, true);
        Screens.AddMediaView(ElementKind.VideoPlayback, PreviewLeft, PreviewTop, PreviewWidth, PreviewHeight, string.Empty, FrameStyle);
        AddButton(HalfWidth - (250 * ScaleFactor), -2, ActionCode.Redo, 71, ElementKind.None, ElementKind.Text);
        AddButton(HalfWidth + (170 * ScaleFactor), -1, ActionCode.Keep, 72, ElementKind.None, ElementKind.Text);
        Screens.Current.RequiresInput = true;
        AddNavigationButtons(true, false, true, false);
    }

    /// <summary>
    /// The step screen, which LoadStep fills with the current step and ApplyStepRules shows by the
    /// step's type: the label (111, or 42), the question beside the step's clip, the ten number
    /// buttons (Multi_Choice_1 to 10, labelled from AnswerTexts), the video and text answer buttons, Next
    /// and Skip.
    /// </summary>
    private static void BuildReviewScreens()
    {
        Screens.AddScreen(StringTable.Get(-2080723445), ItemKind.Normal, Alignment.Center, BackgroundName, 60, 0, true, true, true);
        Screens.AddMediaView(ElementKind.Connect_Password, PreviewLeft, PreviewTop, PreviewWidth, PreviewHeight, string.Empty, FrameStyle);
        TextSize = MeasureLabel(111, false, ActionCode.Nothing, 0, false);
        Screens.AddText(ElementKind.Intro_Image, 111, false, string.Empty, TextLeft, TitleTop, TextSize.Width, TextSize.Height, 0, 4, false, ActionCode.Nothing);
        SetGridArea(false);
        Screens.AddText(ElementKind.QuestionText, -3, false, string.Empty, GridLeft, GridTop, GridWidth, GridHeight / 2, 0, 4, false, ActionCode.Nothing);
        for (int i = 0; i < 10; i++)
        {
            Screens.AddText(ElementKind.Keyboard_Button, -1, false, string.Empty, GridLeft + (i % 2) * GridWidth / 2, GridTop + GridHeight / 2 + (i / 2) * GridHeight / 10, GridWidth / 2, GridHeight / 10, 0, 4, false, ActionCode.Multi_Choice_1 + i);
        }
        // Captioned as the step's label names a video (42) and a text answer (111) (ApplyStepRules).
        AddButton(HalfWidth - (250 * ScaleFactor), -2, ActionCode.Video_Answer, 42, ElementKind.None, ElementKind.Text);
        AddButton(HalfWidth + (170 * ScaleFactor), -1, ActionCode.Text_Answer, 111, ElementKind.None, ElementKind.Text);
        AddButton(ScreenWidth - (150 * ScaleFactor) - ButtonSize, -2, ActionCode.Next, 66, ElementKind.None, ElementKind.Text);
        AddNavigationButtons(true, true, false, true);
    }

    /// <summary>
    /// Called while the print page is still open, before it is committed: it opens no page of its
    /// own, so the print page's background, border and final flag are saved with it. The pages made
    /// in the designer are kept in their own files, and BuildExtraScreens lists them.
    /// </summary>
    private static void BuildCustomScreens()
    {
    }

    /// <summary>
    /// The pages made in the designer (one index file each in PagesFolder) that no list holds after
    /// the rebuild go back at the end of the first list; they keep the items the designer saved.
    /// </summary>
    private static void BuildExtraScreens()
    {
        string index = StringTable.Get(-2080720587);
        foreach (string file in GetFiles(PagesFolder, "*" + index, SearchOption.TopDirectoryOnly, 0))
        {
            string name = Path.GetFileName(file);
            name = name.Substring(0, name.Length - index.Length);
            if (!ItemsA.Contains(name) && !ItemsB.Contains(name) && !ItemsC.Contains(name) && !ItemsD.Contains(name))
            {
                ItemsA.Add(name);
            }
        }
    }

    /// <summary>
    /// The screens of a run: built when they never were (the first screen BuildScreen builds has no
    /// index file yet, as OpenPage tells a page never saved); otherwise the saved pages stay as the
    /// designer left them and the rest is set as BuildScreen sets it, the lists from their defaults,
    /// then the designer's own pages.
    /// </summary>
    public static void LoadScreens()
    {
        if (!File.Exists(PagesFolder + StringTable.Get(-2080723021).ToLower() + StringTable.Get(-2080720587)))
        {
            BuildScreen(false);
            return;
        }
        HalfWidth = ScreenWidth / 2;
        HalfHeight = ScreenHeight / 2;
        ApplyFont(LocalizationHelper.GetString(388));
        InitializeColors();
        // The paging buttons that bmr gives back at run time sit under the grid the build sets
        // last, the step screen's (BuildReviewScreens).
        TextSize = MeasureLabel(111, false, ActionCode.Nothing, 0, false);
        SetGridArea(false);
        InitializeTimers();
        ItemsA.Clear();
        ItemsA.AddRange(DefaultItemsA);
        ItemsB.Clear();
        ItemsB.AddRange(DefaultItemsB);
        ItemsC.Clear();
        ItemsC.AddRange(DefaultItemsC);
        ItemsD.Clear();
        ItemsD.AddRange(DefaultItemsD);
        BuildExtraScreens();
        ValidateLinks();
        LoadSounds();
        RefreshScreenList();
    }

    /// <summary>
    /// Opens screen name in the kiosk window when there is one and count is above zero.
    /// </summary>
    private static void GoToScreen(string name, int count, bool skipTransition)
    {
        if (MainWindow != null && count > 0)
        {
            MainWindow.OpenPage(name, skipTransition);
        }
    }

    /// <summary>
    /// Keeps the shortcut lists usable: both exist and have one flag per screen, and an empty
    /// target has its flag cleared.
    /// </summary>
    private static void ValidateLinks()
    {
        if (ShortcutScreens == null)
        {
            ShortcutScreens = new string[0];
        }
        bool[] flags = new bool[ShortcutScreens.Length];
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = ShortcutFlags != null && i < ShortcutFlags.Length && ShortcutFlags[i] && !string.IsNullOrEmpty(ShortcutScreens[i]);
        }
        ShortcutFlags = flags;
    }

    /// <summary>
    /// Loads the default sound into SoundPlayer when sounds are on and the file exists.
    /// </summary>
    private static void LoadSounds()
    {
        if (SoundEnabled && File.Exists(DefaultSoundPath))
        {
            if (SoundPlayer == null)
            {
                SoundPlayer = new System.Windows.Media.MediaPlayer();
            }
            SoundPlayer.Open(new Uri(DefaultSoundPath));
        }
    }

    /// <summary>
    /// The screens were rebuilt, so the kiosk window's page lists must be refreshed.
    /// </summary>
    private static void RefreshScreenList()
    {
        PagesDirty = true;
    }

    /// <summary>
    /// The numbers a new print layout keeps below the session's photos (2 to 11) besides the photo
    /// just taken (1, the removal test's + 1): none, so every photo slot of the old layout goes.
    /// </summary>
    public static void RefreshKindLimits()
    {
        BaseKindCount = 0;
    }

    #endregion

    #region Kiosk session

    /// <summary>
    /// Splits step axf of Steps into bbv (the inverse of BuildArgumentString), which always gets at
    /// least the nine fields BuildArgumentString joins; missing ones are empty.
    /// </summary>
    public static void bnj()
    {
        if (Steps == null || axf < 0 || axf >= Steps.Count)
        {
            return;
        }
        string[] fields = Steps[axf].Split(new[] { StepFieldSeparator }, StringSplitOptions.None);
        bbv = new string[Math.Max(9, fields.Length)];
        for (int i = 0; i < bbv.Length; i++)
        {
            bbv[i] = i < fields.Length ? fields[i] : string.Empty;
        }
        // A step whose answer the guest does not choose answers as its kind says: a video for
        // -2080720488, a text otherwise.
        if (bbv[4] != StringTable.Get(-2080720478))
        {
            VideoAnswer = bbv[4] == StringTable.Get(-2080720488);
        }
    }

    /// <summary>
    /// The index of the step named name (its first field); the current step when none is.
    /// </summary>
    public static int fxt(string name)
    {
        for (int i = 0; Steps != null && i < Steps.Count; i++)
        {
            if (Steps[i].Split(new[] { StepFieldSeparator }, StringSplitOptions.None)[0] == name)
            {
                return i;
            }
        }
        return axf;
    }

    public static void LoadStep() => bnj();
    public static int FindStep(string name) => fxt(name);

    /// <summary>
    /// Shows version VersionIndex: the step of that number, whose name becomes VersionName.
    /// </summary>
    public static void ApplyVersion()
    {
        if (Steps != null && VersionIndex >= 0 && VersionIndex < Steps.Count)
        {
            axf = VersionIndex;
            bnj();
            VersionName = bbv[0];
        }
    }

    /// <summary>
    /// True when the identity screen asks for anything (name, phone or e-mail: AskUserName, AskUserId, AskEmail).
    /// </summary>
    public static bool AskId()
    {
        return AskUserName || AskUserId || AskEmail;
    }

    /// <summary>
    /// True when any activity (video, photo, message, question, karaoke) is switched on.
    /// </summary>
    public static bool HasSessionSteps()
    {
        return big || bii || ActivityDEnabled || ActivityEEnabled || bil;
    }

    public static bool IsAutoMode()
    {
        return AutoStart;
    }

    /// <summary>
    /// Animations run only outside the designer.
    /// </summary>
    public static bool IsAnimationEnabled()
    {
        return !IsEditing;
    }

    public static bool AnimationsEnabled() => IsAnimationEnabled();
    public static bool fyg() => !IsAnimationEnabled();

    /// <summary>
    /// True when there are backgrounds to change to.
    /// </summary>
    public static bool fxl()
    {
        return Directory.Exists(BackgroundsFolder) && Directory.GetFiles(BackgroundsFolder).Length > 0;
    }

    public static bool HasOverlays()
    {
        return Directory.Exists(OverlaysFolder) && Directory.GetDirectories(OverlaysFolder).Length > 0;
    }

    public static bool HasTemplates()
    {
        return Directory.Exists(PagesFolder) && Directory.GetFiles(PagesFolder).Length > 0;
    }

    public static bool HasPlugins()
    {
        string folder = aws + "Plugins";
        return Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0;
    }

    /// <summary>
    /// The chosen picture (a frame picked on the frame screen, or a placeholder) becomes the
    /// overlay that the capture session draws on the live view and the save on the photo; as
    /// PlayNextVideo waits while Player.Play's clip is loaded (fileLoaded), PlayNextSong waits
    /// while this overlay is on.
    /// </summary>
    public static void DisplayPhoto(bool fullScreen, bool slideshow)
    {
        OverlayImage = LoadImage(CurrentPhoto);
        CaptureSession.overlayActive = true;
    }

    /// <summary>
    /// Makes code the current language and loads the texts (lines key=value of Language.txt in
    /// ConfigDirectory, the file LoadSettings3 reads) into Values, from where bmz serves them, and
    /// into Translations, which the settings form edits and SaveLanguage writes back.
    /// </summary>
    public static void LoadLanguage(string code)
    {
        CurrentLanguage = code;
        Translations.Clear();
        string file = ConfigDirectory + "\\Language.txt";
        if (!File.Exists(file))
        {
            return;
        }
        Values.Clear();
        foreach (string line in File.ReadAllLines(file))
        {
            int index = line.IndexOf('=');
            if (index > -1)
            {
                string key = Left(line, index).ToLower();
                Values[key] = Right(line, index + 1);
                Translations.Add(new Translation { Key = key, Value = UnescapeLineBreaks(Values[key]), DefaultValue = Values[key] });
            }
        }
    }

    /// <summary>
    /// Writes the edited Translations back to ConfigDirectory\Language.txt as key=value lines,
    /// their line breaks as the literal \n that GetActionText turns back.
    /// </summary>
    public static void SaveLanguage()
    {
        if (Translations.Count > 0 && ConfigDirectory != string.Empty)
        {
            Directory.CreateDirectory(ConfigDirectory);
            File.WriteAllLines(ConfigDirectory + "\\Language.txt", Translations.Select(t => t.Key + "=" + EscapeLineBreaks(t.Value)));
        }
    }

    public static void SetLanguage(int index)
    {
        if (index >= 0 && index < Languages.Count)
        {
            LoadLanguage(Languages[index].Code);
        }
    }

    /// <summary>
    /// Releases the camera before its size changes: the preview window gives the device up.
    /// </summary>
    public static void PrepareCameraChange(bool stopPreview, bool hidePreview)
    {
        if (Preview != null && (stopPreview || hidePreview))
        {
            Preview.StopAndHide();
        }
    }

    public static void ResetCameras()
    {
        if (Capture != null)
        {
            Capture.StopCapture();
            Capture.ResetTargetImages();
        }
    }

    /// <summary>
    /// Starts the camera preview again after ResetCameras.
    /// </summary>
    public static void StartCameras(bool video, bool photo, bool preview, bool record)
    {
        if (Capture != null && preview)
        {
            Capture.StartPreview();
        }
    }

    #endregion

    /// <summary>
    /// ImagePreview asks for the status text of its action; the action's number is the card.
    /// </summary>
    public static string GetStatusText(ActionCode action) => GetStatusText((Card)action);
}
