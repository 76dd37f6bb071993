/*
 * Reads a license file and a key/value settings file and applies every recognised value to static
 * state on AppConfig and on ReportMailer, PrintJob, LayoutDialog, StatusManager, ProcessGuard and
 * PixelMatcher. LoadSettings2 first works out LicenseLevel, then copies the install settings into
 * place if no settings file exists yet. It then reads the file line by line, testing each key
 * against a long chain of comparisons, and some key groups load only when isLicensedVersion passes
 * for a given level. After the loop it fills in derived values and default action lists, using
 * AddMultiChoiceOptions and AddPrintCopiesOptions, which append matching entries to ActionCodes
 * and ActionLabels. SelectModeLabel keeps ModeLabel in step with ModeIndex, and a failing line is
 * logged and skipped while a single message reports that some line failed.
 */
using System;
using System.IO;
using System.Linq;
using App.Controls;

public static partial class AppConfig
{
    /// <summary>
    /// The license step runs before the file loop. The derived PriceEntries entry, the action-list
    /// defaults and the Flag36 check run after the loop, so they see every value the file set.
    /// </summary>
    public static void LoadSettings2()
    {
        // Set by the catch block when any line fails. It is checked once at the end, so a file
        // with several bad lines still produces a single message.
        bool hasLoadError = false;
        // Default for ReferenceDate when the file has no date key or its date text fails to parse;
        // a later matching line overwrites it.
        ReferenceDate = DateTime.Now;

        // 라이선스 사용 모드 체크
        if (File.Exists(LicenseFilePath))
        {
            // The whole license file text goes to ReadLicenseLevel, and the steps below bring the
            // raw number into range. When the file is missing, LicenseLevel, LicenseBonus and
            // IsAlternateLicense keep whatever values they already had.
            LicenseLevel = ReadLicenseLevel(File.ReadAllText(LicenseFilePath));

            // Raw levels of 9 and above become level 4 and store how far they are above 9 in
            // LicenseBonus: a raw 11 gives LicenseBonus 2 and LicenseLevel 4, and a raw 9 gives
            // bonus 0. LicenseBonus is written only on this path.
            if (LicenseLevel > 8)
            {
                LicenseBonus = LicenseLevel - 9;
                LicenseLevel = 4;
            }
            else
            {
                // Raw levels 5 to 8 set IsAlternateLicense and drop by four, so a raw 7 becomes
                // level 3 with IsAlternateLicense true. Raw levels of 4 or less, including zero or
                // negatives, pass through unchanged.
                if (LicenseLevel > 4)
                {
                    IsAlternateLicense = true;
                    LicenseLevel -= 4;
                }
            }
        }

        // copy setting data to system from local folder
        if (!File.Exists(SettingsFilePath) && File.Exists(InstallSettingsFolder + StringTable.Get(-2080734161)))
        {
            // Copying runs only when the settings file does not exist yet and the marker file is
            // present in the install settings folder, so an existing settings file is not replaced
            // here. Directory.GetFiles returns only the folder's top-level files, not its
            // subfolders.
            foreach (string filename in Directory.GetFiles(InstallSettingsFolder))
            {
                // Paths are joined by plain string concatenation, so SettingsFolder and
                // InstallSettingsFolder must end with a directory separator. The true argument
                // overwrites any file with the same name already in the settings folder.
                File.Copy(filename, SettingsFolder + Path.GetFileName(filename), true);
            }
        }

        // 구성 파일이 있으면 반영
        if (File.Exists(SettingsFilePath))
        {
            // File.OpenText reads the file as UTF-8. Every statement that handles a line sits
            // inside the per-line try, so a bad value does not skip the Close and Dispose after
            // the loop.
            System.IO.StreamReader reader = File.OpenText(SettingsFilePath);
            string str_Line = null;
            // Stays 0 until the version key is read. The Value32 and Value39 scaling below reads
            // it as it stands when their line is reached, so the version line must come earlier in
            // the file for that scaling to apply.
            int appConfigVersion = 0;

            // These count how many pay-setting and price lines have been used so far. The first
            // counter is passed to ApplyPaySetting as a position, and the second limits how many
            // PriceEntries the file may add.
            int price_setting_cntr2 = 0;
            int price_setting_cntr3 = 0;

            // Slot in MultiChoiceValues for the next multi-choice line: the first such line fills
            // slot 0, the second slot 1, and so on in file order.
            int mc_cnt = 0;
            // ReadLine strips the line terminator and returns null at end of file, which ends the
            // loop.
            while ((str_Line = reader.ReadLine()) != null)
            {
                // Only truly empty lines are skipped. A line of spaces, or any text without the
                // separator, splits into one part, so reading str_split[1] throws and the line is
                // logged as a load error.
                if (str_Line != string.Empty) // 문장 공란 등 제외
                {
                    try
                    {
                        // With a count of 2, the split stops at the first separator, so any later
                        // separators stay inside the value text.
                        string[] str_split = str_Line.Split(KeyValueSeparator, 2);
                        // Trimming both parts means spaces around the separator don't matter. It
                        // also means no value can keep leading or trailing whitespace.
                        str_split[0] = str_split[0].Trim();
                        str_split[1] = str_split[1].Trim();

                        // Both parses run for every line before the key is known, and each branch
                        // uses whichever result fits its field. A failed parse leaves false or 0
                        // without raising a load error: a bool key written as "1" or "yes" loads
                        // as false, and an int key written as "2.5" loads as 0. bool.TryParse
                        // accepts "true" and "false" in any letter case.
                        bool deout_ool;
                        int deout_int;
                        bool.TryParse(str_split[1], out deout_ool);
                        int.TryParse(str_split[1], out deout_int);

                        // Only this key is lowered before comparison, so every other key below
                        // must match in exact case. After it, startOptionAction gets the line
                        // first, and when that returns true the line counts as handled and no
                        // later key is tested.
                        if (str_split[0].ToLower() == StringTable.Get(-2080720816))
                        {
                            appConfigVersion = deout_int;

                            // A version above 3 shows a message but does not stop loading. The
                            // remaining lines are still applied, and appConfigVersion keeps the
                            // value read.
                            if (appConfigVersion > 3)
                            {
                                // The dialog text is LocalizationHelper entry 45, and the dialog
                                // appears once for each version line above 3.
                                MessageDialog.Show(LocalizationHelper.GetString(45), false, false);
                            }
                        }
                        else if (startOptionAction(str_split, deout_int, deout_ool))
                        {
                        }
                        else if (str_split[0] == StringTable.Get(-2080712856))
                        {
                            // Keys are tested from top to bottom and the first match wins. For
                            // plain assignments like this one, a key repeated in the file ends
                            // with the value from its last line.
                            currentTheme = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753315))
                        {
                            // Bool keys such as this one take deout_ool, so any text other than
                            // true or false (in any case) sets the field to false.
                            auto = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753331))
                        {
                            auto_store_image_part = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753345))
                        {
                            auto_resize_image_part = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753392))
                        {
                            // Fractional keys go through ParseDouble on the raw value text rather
                            // than the int parse done earlier, which would turn "1.5" into 0.
                            ImageResolution = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080753404))
                        {
                            // Sets the pixel size both here and on PixelMatcher so the two agree:
                            // true gives 4 bytes per pixel, and false or text that doesn't parse
                            // gives 3.
                            UseAlphaChannel = deout_ool;

                            if (UseAlphaChannel)
                            {
                                BytesPerPixel = 4;
                                PixelMatcher.BytesPerPixel = 4;
                            }
                            else
                            {
                                BytesPerPixel = 3;
                                PixelMatcher.BytesPerPixel = 3;
                            }
                        }
                        else if (str_split[0] == StringTable.Get(-2080753158))
                        {
                            // Flag1 to Flag3 follow the same bool rule, so only text that
                            // bool.TryParse reads as true sets them.
                            Flag1 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753200))
                        {
                            Flag2 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753212))
                        {
                            Flag3 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753226))
                        {
                            // Repeated lines of this key don't overwrite each other; each fills
                            // the next slot, so three such lines set positions 0, 1 and 2 in file
                            // order.
                            MultiChoiceValues[mc_cnt] = deout_int;
                            mc_cnt++;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753246))
                        {
                            // ColorConverter.ConvertFromString accepts WPF colour text such as
                            // "#FF336699" or a named colour. Text it cannot parse throws, and the
                            // catch logs the line and leaves ThemeColor unchanged.
                            ThemeColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080753256))
                        {
                            ThemeAltColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080753266))
                        {
                            // The file name is stored as written; nothing here checks that the
                            // file exists.
                            Theme2FileName = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080753537))
                        {
                            Theme3FileName = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080753584))
                        {
                            Flag4 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753596))
                        {
                            Flag5 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753608))
                        {
                            Flag6 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753620))
                        {
                            Flag7 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753634))
                        {
                            // Int keys take deout_int, which is 0 for empty or non-numeric text
                            // and for numbers outside the int range.
                            Value1 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753652))
                        {
                            Flag8 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753412))
                        {
                            Flag9 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753455))
                        {
                            // Text keys keep the trimmed value, including any later separator
                            // characters; an empty value stores an empty string.
                            Text1 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080753467))
                        {
                            Number1 = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080753481))
                        {
                            Flag10 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753494))
                        {
                            Flag11 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753510))
                        {
                            Value2 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753525))
                        {
                            Flag12 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752794))
                        {
                            Flag13 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752832))
                        {
                            Text2 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080752843))
                        {
                            Flag14 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752853))
                        {
                            Flag15 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752895))
                        {
                            // Convert.ToDateTime reads the text using the current culture's date
                            // format. Text it cannot read throws, the line is logged, and
                            // ReferenceDate keeps the DateTime.Now set before loading.
                            ReferenceDate = Convert.ToDateTime(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080752649))
                        {
                            Value3 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752663))
                        {
                            Value4 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752674))
                        {
                            Flag16 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752717))
                        {
                            Flag17 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752728))
                        {
                            Flag18 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752738))
                        {
                            Text3 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080752753))
                        {
                            Value5 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753025))
                        {
                            Value6 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753072))
                        {
                            Value7 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753057))
                        {
                            Value8 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753073))
                        {
                            Value9 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753119))
                        {
                            Value10 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753136))
                        {
                            Value11 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753152))
                        {
                            Value12 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753138))
                        {
                            Value13 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752899))
                        {
                            Value14 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080752914))
                        {
                            // Coordinates are rounded to whole numbers with Math.Round's default
                            // round-to-even rule: "12.6" gives 13, "12.5" gives 12 and "13.5"
                            // gives 14.
                            Position1.X = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080752958))
                        {
                            Position1.Y = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080752970))
                        {
                            Position2.X = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080752981))
                        {
                            Position2.Y = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080753024))
                        {
                            Position3.X = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754315))
                        {
                            Position3.Y = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754326))
                        {
                            Position4.X = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754342))
                        {
                            Position4.Y = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754358))
                        {
                            Position5.X = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754376))
                        {
                            Position5.Y = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754394))
                        {
                            Position6.X = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754403))
                        {
                            Position6.Y = Math.Round(ParseDouble(str_split[1]));
                        }
                        else if (str_split[0] == StringTable.Get(-2080754188))
                        {
                            Value15 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754202))
                        {
                            Value16 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754216))
                        {
                            Text4 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754256))
                        {
                            Text5 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754258))
                        {
                            Text6 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754292))
                        {
                            Text7 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754583))
                        {
                            Text8 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754596))
                        {
                            Flag19 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754616))
                        {
                            Flag20 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754632))
                        {
                            Flag21 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754646))
                        {
                            Flag22 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754657))
                        {
                            Flag23 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754446))
                        {
                            Text9 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754463))
                        {
                            Flag24 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754480))
                        {
                            Flag25 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754494))
                        {
                            Flag26 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754512))
                        {
                            Flag27 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754524))
                        {
                            Flag28 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754538))
                        {
                            Flag29 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754557))
                        {
                            Flag30 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753801))
                        {
                            Flag31 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753811))
                        {
                            Value17 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753828))
                        {
                            Value18 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753849))
                        {
                            Value19 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753864))
                        {
                            Value20 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753881))
                        {
                            Value21 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753903))
                        {
                            Value22 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753918))
                        {
                            Value23 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753675))
                        {
                            Value24 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753689))
                        {
                            Value25 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753700))
                        {
                            Value26 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753744))
                        {
                            Value27 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753759))
                        {
                            Value28 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753772))
                        {
                            Value29 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753782))
                        {
                            Value30 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754049))
                        {
                            Value31 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754095))
                        {
                            Text10 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754104))
                        {
                            // This block copies mail settings straight onto ReportMailer's static
                            // members, and none of them is validated here.
                            ReportMailer.SenderName = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754120))
                        {
                            ReportMailer.SmtpHost = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754136))
                        {
                            // A non-numeric port loads as 0, like every other int key.
                            ReportMailer.SmtpPort = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754152))
                        {
                            ReportMailer.TimeoutMinutes = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754165))
                        {
                            ReportMailer.UseSsl = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080753926))
                        {
                            ReportMailer.SenderAddress = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080753938))
                        {
                            ReportMailer.SenderPassword = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080753982))
                        {
                            ReportMailer.AlternateRecipient = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080753998))
                        {
                            // ParseRecipients builds the recipient list from the raw value text,
                            // and a repeated line replaces the whole list.
                            ReportMailer.BulkRecipients = ParseRecipients(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080754010))
                        {
                            ReportMailer.RetryCount = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754047))
                        {
                            ReportMailer.IntervalMinutes = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755334))
                        {
                            ReportMailer.AttachLogFile = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755373))
                        {
                            ReportMailer.VerboseLogging = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755379))
                        {
                            Flag32 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755439))
                        {
                            Flag33 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755211))
                        {
                            Flag34 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755217))
                        {
                            Flag35 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755256))
                        {
                            // The value is scaled for version-1 files and then clamped to 1 to
                            // 100. With appConfigVersion 1, "4" gives 80 and "6" gives 120, then
                            // 100. In any version, "0" or text that doesn't parse gives 1.
                            // Negative values pass both checks unchanged.
                            Value32 = deout_int;

                            if (appConfigVersion == 1) // v6.0 load version, "50" -> "1000"
                            {
                                Value32 = Value32 * 20;
                            }
                            if (Value32 > 100)
                            {
                                Value32 = 100;
                            }
                            if (Value32 == 0)
                            {
                                Value32 = 1;
                            }
                        }
                        else if (str_split[0] == StringTable.Get(-2080755296))
                        {
                            Value33 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755305))
                        {
                            Value34 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755313))
                        {
                            Text11 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080755615))
                        {
                            // The key's presence alone clears Flag36, and its value text is not
                            // read, so a line ending in true also clears it.
                            Flag36 = false;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755629))
                        {
                            Text12 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080755637))
                        {
                            Flag37 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755672))
                        {
                            Flag38 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755711))
                        {
                            Value35 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755463))
                        {
                            Value36 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755504))
                        {
                            Value37 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755512))
                        {
                            Value38 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755549))
                        {
                            // Same scale-and-clamp steps as Value32: with version 2 or 3, "150"
                            // gives 100 and "0" gives 1.
                            Value39 = deout_int;

                            if (appConfigVersion == 1) // v6.0 load version, "50" -> "1000"
                            {
                                Value39 = Value39 * 20;
                            }
                            if (Value39 > 100)
                            {
                                Value39 = 100;
                            }
                            if (Value39 == 0)
                            {
                                Value39 = 1;
                            }
                        }
                        else if (str_split[0] == StringTable.Get(-2080755558))
                        {
                            Value40 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754829))
                        {
                            // Four keys fill fixed slots 0 to 3 of PrintJob.PrinterNames, one key
                            // per slot.
                            PrintJob.PrinterNames[0] = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754847))
                        {
                            PrintJob.PrinterNames[1] = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754864))
                        {
                            PrintJob.PrinterNames[2] = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754849))
                        {
                            PrintJob.PrinterNames[3] = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754866))
                        {
                            Flag39 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754906))
                        {
                            Value41 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754919))
                        {
                            // Margins use ParseDouble, so fractional values are kept.
                            PrintJob.DefaultMarginX = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080754701))
                        {
                            PrintJob.DefaultMarginY = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080754707))
                        {
                            // LayoutDialog grid values load as ints; a missing or non-numeric
                            // value gives 0, which is stored as is.
                            LayoutDialog.Rows = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754749))
                        {
                            LayoutDialog.Columns = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754759))
                        {
                            LayoutDialog.Spacing = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754770))
                        {
                            LayoutDialog.Margin = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754810))
                        {
                            LayoutDialog.ColumnMajor = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755104))
                        {
                            LayoutDialog.Placement = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755108))
                        {
                            LayoutDialog.LayoutMode = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755145))
                        {
                            Flag40 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755161))
                        {
                            Text13 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080755176))
                        {
                            Text14 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080755191))
                        {
                            Flag41 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080754956))
                        {
                            Text15 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754973))
                        {
                            Text16 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080754981))
                        {
                            Flag42 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755019))
                        {
                            Value42 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755028))
                        {
                            Text17 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080755046))
                        {
                            Flag43 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080755065))
                        {
                            Flag44 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764555))
                        {
                            Value43 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764568))
                        {
                            Flag45 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764582))
                        {
                            Number2 = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080764623))
                        {
                            Text18 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080764632))
                        {
                            Flag46 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764671))
                        {
                            Value44 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764425))
                        {
                            ModeIndex = deout_int;
                            // ModeLabel is refreshed at once so it matches the new ModeIndex. An
                            // index outside 0 to 3 leaves the previous label in place.
                            SelectModeLabel();
                        }
                        else if (str_split[0] == StringTable.Get(-2080764437))
                        {
                            Text19 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080764453))
                        {
                            Value45 = deout_int;

                            // Values 1 and 3 are kept only when isLicensedVersion(1, false)
                            // returns true; otherwise they become 4. For example, a file value of
                            // 3 loads as 4 without that license, while 2 loads unchanged either
                            // way.
                            if (!isLicensedVersion(1, false) && (Value45 == 1 || Value45 == 3))
                            {
                                Value45 = 4;
                            }
                        }
                        else if (str_split[0] == StringTable.Get(-2080764469))
                        {
                            Flag47 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764481))
                        {
                            Flag48 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764526))
                        {
                            Text20 = str_split[1];
                        }
                        else if (str_split[0] == StringTable.Get(-2080764540))
                        {
                            Flag49 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764810))
                        {
                            // ProcessGuard's switches come straight from the bool parse.
                            ProcessGuard.AutoStartEnabled = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764824))
                        {
                            ProcessGuard.SilentMode = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764861))
                        {
                            Flag50 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764875))
                        {
                            // This key can only set Value46 to 2; false leaves it alone. The next
                            // branch's key sets Value46 directly, so when this one is true,
                            // whichever of the two lines comes later in the file decides the
                            // result.
                            if (deout_ool)
                            {
                                Value46 = 2;
                            }
                        }
                        else if (str_split[0] == StringTable.Get(-2080764890))
                        {
                            Value46 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764899))
                        {
                            Value47 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764913))
                        {
                            Flag51 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764702))
                        {
                            Flag52 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764718))
                        {
                            Flag53 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764732))
                        {
                            Flag54 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764767))
                        {
                            Flag55 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764770))
                        {
                            Flag56 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764038))
                        {
                            Number3 = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080764054))
                        {
                            Value48 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764071))
                        {
                            Value49 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764085))
                        {
                            Flag57 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764103))
                        {
                            Number4 = ParseDouble(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080764118))
                        {
                            Flag58 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764158))
                        {
                            Flag59 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080763910))
                        {
                            Flag60 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080763949))
                        {
                            Value50 = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080763960))
                        {
                            Flag61 = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080756262))
                        {
                            // Each line of this key goes to ApplyPaySetting with its zero-based
                            // occurrence number before the counter advances, so the third such
                            // line arrives with position 2. If ApplyPaySetting throws, the counter
                            // does not advance.
                            ApplyPaySetting(str_split[1], price_setting_cntr2);
                            price_setting_cntr2++;
                        }
                        else if (str_split[0] == StringTable.Get(-2080763975))
                        {
                            // The value holds a code and a label joined by the character 'ÿ', and
                            // only the first two parts are used. For "7ÿPrint", the code is cast
                            // from 7 and the label is "Print".
                            string[] choiceParts = str_split[1].Split('ÿ');

                            // Conversion and indexing happen before either list changes. So a
                            // non-numeric code, or a value with no 'ÿ', throws while both lists
                            // are untouched and ActionLabels and ActionCodes stay paired entry for
                            // entry. A number with no named ActionCode member is still cast
                            // without error.
                            ActionCode choiceCode = (ActionCode)Convert.ToInt32(choiceParts[0]);
                            ActionLabels.Add(choiceParts[1]);
                            ActionCodes.Add(choiceCode);
                        }
                        else if (str_split[0] == StringTable.Get(-2080763991))
                        {
                            // StatusManager's timing and retry settings load as ints, and text
                            // that doesn't parse gives 0.
                            StatusManager.RetryCount = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764032))
                        {
                            StatusManager.PollIntervalMs = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764300))
                        {
                            StatusManager.PipeTimeoutSeconds = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764315))
                        {
                            StatusManager.InitialDelayMs = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764327))
                        {
                            StatusManager.ShortDelayMs = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764338))
                        {
                            StatusManager.TickIntervalMs = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764382))
                        {
                            StatusManager.ForceRefresh = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764391))
                        {
                            StatusManager.ShowWarnings = deout_ool;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764403))
                        {
                            StatusManager.LongDelayMs = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764191))
                        {
                            StatusManager.MediumDelayMs = deout_int;
                        }
                        else if (str_split[0] == StringTable.Get(-2080764203))
                        {
                            // The working folder goes through SetWorkingFolder rather than being
                            // stored directly.
                            StatusManager.SetWorkingFolder(str_split[1]);
                        }
                        else if (str_split[0] == StringTable.Get(-2080764217))
                        {
                            StatusManager.PipeDelayMs = deout_int;
                        }
                        else if (int.TryParse(str_split[0], out int textId) && textId > 0)
                        {
                            // A caption typed over built-in text textId (SaveSettings).
                            TextOverrides[FindTextOverrideIndex(textId)].Text = UnescapeLineBreaks(str_split[1]);
                        }
                        else
                        {
                            // Reached only for keys that matched no named key above and are not
                            // positive integers, which go to TextOverrides instead. The four
                            // license groups are separate if statements, not an else chain, so
                            // each is checked in turn. Keys a group knows are silently ignored
                            // when its isLicensedVersion call returns false, and keys no group
                            // knows are dropped without a load error.
                            if (isLicensedVersion(1, false))
                            {
                                if (str_split[0] == StringTable.Get(-2080764231))
                                {
                                    Flag62 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080764271))
                                {
                                    Flag63 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080764279))
                                {
                                    Flag64 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765594))
                                {
                                    Flag65 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765632))
                                {
                                    Flag66 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765639))
                                {
                                    Text21 = str_split[1];
                                }
                                else if (str_split[0] == StringTable.Get(-2080765656))
                                {
                                    Flag67 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765693))
                                {
                                    Flag68 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765452))
                                {
                                    Flag69 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765462))
                                {
                                    Flag70 = deout_ool;
                                }
                            }
                            // Keys in this group load only when isLicensedVersion(2, false)
                            // returns true.
                            if (isLicensedVersion(2, false))
                            {
                                if (str_split[0] == StringTable.Get(-2080765474))
                                {
                                    ReportMailer.SendOnFailure = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765520))
                                {
                                    PrintJob.isRotationEnabled = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765534))
                                {
                                    PrintJob.rotationMode = deout_int;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765548))
                                {
                                    Flag71 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765563))
                                {
                                    Value51 = deout_int;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765834))
                                {
                                    Value52 = deout_int;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765849))
                                {
                                    Flag72 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765864))
                                {
                                    Value53 = deout_int;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765879))
                                {
                                    Value54 = deout_int;
                                }
                            }
                            // Keys in this group, including price lines, load only when
                            // isLicensedVersion(3, false) returns true.
                            if (isLicensedVersion(3, false))
                            {
                                if (str_split[0] == StringTable.Get(-2080765894))
                                {
                                    StatusManager.AutoLaunch = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765907))
                                {
                                    StatusManager.AutoClose = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765925))
                                {
                                    StatusManager.UseProgramFilesInstall = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765943))
                                {
                                    StatusManager.ShowStatusAlways = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765703))
                                {
                                    StatusManager.ShowStatusOnStart = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765719))
                                {
                                    StatusManager.EnableLogging = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765731))
                                {
                                    // Within this group, the first price line is always kept. More
                                    // are kept only while isLicensedVersion(99, false) is true, up
                                    // to ten in all, so a file with twelve such lines gives ten
                                    // entries under that license and one without it.
                                    if (price_setting_cntr3 == 0 || (isLicensedVersion(99, false) && price_setting_cntr3 < 10))
                                    {
                                        // The raw value text is stored without being split or
                                        // checked here.
                                        PriceEntries.Add(str_split[1]);
                                        price_setting_cntr3++;
                                    }
                                }
                            }
                            // The last group loads only when isLicensedVersion(99, false) returns
                            // true; ConfigDirectory is stored as written.
                            if (isLicensedVersion(99, false))
                            {
                                if (str_split[0] == StringTable.Get(-2080765746))
                                {
                                    IsEnabled = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765790))
                                {
                                    ConfigDirectory = str_split[1];
                                }
                                else if (str_split[0] == StringTable.Get(-2080765798))
                                {
                                    Flag73 = deout_ool;
                                }
                                else if (str_split[0] == StringTable.Get(-2080765809))
                                {
                                    Text22 = str_split[1];
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The log gets the failing line, a fixed text from StringTable and the
                        // exception message. The loop then moves on, so one bad line does not stop
                        // the lines after it.
                        WriteLog(6, 1, str_Line + StringTable.Get(-2080765087) + ex.Message);
                        // Any single failure is enough; the count of failed lines is not kept.
                        hasLoadError = true;
                    }
                }
            }
            // The file is released only after the last line has been read.
            reader.Close();
            reader.Dispose();
        }

        // When Text11 holds text, one more price entry is built from it and five flags joined by
        // FieldSeparator, with each bool written by ToString as "True" or "False". It is added
        // after the loop, so the flags carry their loaded values, and it comes after any entries
        // the file added directly. It also runs when no settings file exists, using Text11's
        // existing value.
        if (Text11 != string.Empty)
        {
            PriceEntries.Add(Text11 + FieldSeparator + Flag63.ToString() + FieldSeparator + Flag64.ToString() + FieldSeparator + Flag66.ToString() + FieldSeparator + Flag62.ToString() + FieldSeparator + Flag65.ToString());
        }

        // With no action lines in the file, AddDefaultActions fills the lists. It runs before the
        // two checks below, so those checks also see the default actions.
        if (ActionCodes.Count() == 0)
        {
            AddDefaultActions();
        }

        // radioExist stays true when Multi_Choice_1 is absent, and that case triggers
        // AddMultiChoiceOptions. Finding the code anywhere in ActionCodes skips the append.
        bool radioExist = true;
        for (int i = 0; i < ActionCodes.Count; i++)
        {
            if (ActionCodes[i] == ActionCode.Multi_Choice_1)
            {
                // The loop stops at the first match, since only the code's presence matters, not
                // how many times it appears.
                radioExist = false;
                break;
            }
        }
        if (radioExist)
        {
            AddMultiChoiceOptions();
        }

        // The same flag is reused for Print_Copies_1, and the ten print-copy entries are appended
        // only when that code is not already in ActionCodes.
        radioExist = true;
        for (int i = 0; i < ActionCodes.Count; i++)
        {
            if (ActionCodes[i] == ActionCode.Print_Copies_1)
            {
                radioExist = false;
                break;
            }
        }
        if (radioExist)
        {
            AddPrintCopiesOptions();
        }

        SaveResolutionSettings();

        // The install path is resolved after the file has set StatusManager's options, including
        // UseProgramFilesInstall from the level-3 group.
        StatusManager.ResolveInstallPath();

        // Below level 4, Flag36 is cleared whatever the file held; at level 4 it keeps the result
        // of loading.
        if (LicenseLevel < 4)
        {
            Flag36 = false;
        }

        // 로딩 오류가 있으면
        if (hasLoadError)
        {
            // Shown at most once per call, after all other work, when any line failed.
            MessageDialog.Show(LocalizationHelper.GetString(46), false, false);
        }
    }

    /// <summary>
    /// Maps ModeIndex 0 to 3 onto a label from StringTable. Any other index matches no case, and
    /// ModeLabel keeps its previous value. The settings loop calls it right after ModeIndex is
    /// read.
    /// </summary>
    public static void SelectModeLabel()
    {
        switch (ModeIndex)
        {
            case 0: ModeLabel = StringTable.Get(-2080720751); break;
            case 1: ModeLabel = StringTable.Get(-2080725328); break;
            case 2: ModeLabel = StringTable.Get(-2080722641); break;
            case 3: ModeLabel = StringTable.Get(-2080724269); break;
        }
    }

    /// <summary>
    /// Appends the ten Multi_Choice codes and then ten labels, one label per code in the same
    /// order, so ActionCodes[i] and ActionLabels[i] stay paired when both lists had the same length
    /// before the call. It does not check for existing entries; LoadSettings2 calls it only after
    /// finding no Multi_Choice_1.
    /// </summary>
    public static void AddMultiChoiceOptions()
    {
        ActionCodes.Add(ActionCode.Multi_Choice_1);
        ActionCodes.Add(ActionCode.Multi_Choice_2);
        ActionCodes.Add(ActionCode.Multi_Choice_3);
        ActionCodes.Add(ActionCode.Multi_Choice_4);
        ActionCodes.Add(ActionCode.Multi_Choice_5);
        ActionCodes.Add(ActionCode.Multi_Choice_6);
        ActionCodes.Add(ActionCode.Multi_Choice_7);
        ActionCodes.Add(ActionCode.Multi_Choice_8);
        ActionCodes.Add(ActionCode.Multi_Choice_9);
        ActionCodes.Add(ActionCode.Multi_Choice_10);

        // The order of the label ids decides which label pairs with which Multi_Choice code, so
        // reordering them here changes the pairing.
        ActionLabels.Add(StringTable.Get(-2080765078));
        ActionLabels.Add(StringTable.Get(-2080765101));
        ActionLabels.Add(StringTable.Get(-2080765092));
        ActionLabels.Add(StringTable.Get(-2080765115));
        ActionLabels.Add(StringTable.Get(-2080765106));
        ActionLabels.Add(StringTable.Get(-2080765129));
        ActionLabels.Add(StringTable.Get(-2080765152));
        ActionLabels.Add(StringTable.Get(-2080765143));
        ActionLabels.Add(StringTable.Get(-2080765166));
        ActionLabels.Add(StringTable.Get(-2080765157));
    }

    /// <summary>
    /// Appends Print_Copies_1 to Print_Copies_10 with the same ten label ids as
    /// AddMultiChoiceOptions, in the same order. The pairing and no-duplicate-check rules of that
    /// method apply here too.
    /// </summary>
    public static void AddPrintCopiesOptions()
    {
        ActionCodes.Add(ActionCode.Print_Copies_1);
        ActionCodes.Add(ActionCode.Print_Copies_2);
        ActionCodes.Add(ActionCode.Print_Copies_3);
        ActionCodes.Add(ActionCode.Print_Copies_4);
        ActionCodes.Add(ActionCode.Print_Copies_5);
        ActionCodes.Add(ActionCode.Print_Copies_6);
        ActionCodes.Add(ActionCode.Print_Copies_7);
        ActionCodes.Add(ActionCode.Print_Copies_8);
        ActionCodes.Add(ActionCode.Print_Copies_9);
        ActionCodes.Add(ActionCode.Print_Copies_10);

        // Because these are the same label ids, a multi-choice entry and the print-copy entry at
        // the same position within their group show the same label.
        ActionLabels.Add(StringTable.Get(-2080765078));
        ActionLabels.Add(StringTable.Get(-2080765101));
        ActionLabels.Add(StringTable.Get(-2080765092));
        ActionLabels.Add(StringTable.Get(-2080765115));
        ActionLabels.Add(StringTable.Get(-2080765106));
        ActionLabels.Add(StringTable.Get(-2080765129));
        ActionLabels.Add(StringTable.Get(-2080765152));
        ActionLabels.Add(StringTable.Get(-2080765143));
        ActionLabels.Add(StringTable.Get(-2080765166));
        ActionLabels.Add(StringTable.Get(-2080765157));
    }
}
