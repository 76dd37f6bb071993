using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using App.Controls;

/// <summary>
/// The constructor, the loading of the controls and the handlers InitializeComponent wires that
/// OptionsForm.cs does not hold. Each control writes the AppConfig value it stands for as soon as it
/// changes, as in OptionsForm.cs. The designer texts are hidden, so a control's value is paired by
/// its place: the checks, boxes and radios beside the ones OptionsForm.cs already pairs, and the
/// settings ResetDefaults restores that nothing else sets.
/// </summary>
public sealed partial class OptionsForm
{
    /// <summary>
    /// False while ti() fills the controls, so handlers raised by the filling show no licence
    /// message and ApplySelectedChoice ignores the refill of its combo.
    /// </summary>
    private bool loaded;

    /// <summary>The page menu left of rootTabs, one label per page.</summary>
    private readonly List<Label> labels = new List<Label>();

    public OptionsForm()
    {
        InitializeComponent();
        LocalizationHelper.TranslateControlTree(this);
        for (int i = 0; i < rootTabs.TabPages.Count; i++)
        {
            Label label = new Label();
            label.Cursor = Cursors.Hand;
            label.ForeColor = Color.White;
            label.Location = new Point(19, rootTabs.Top + i * 24);
            label.Size = new Size(140, 22);
            label.Text = rootTabs.TabPages[i].Text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Click += new EventHandler(tk);
            labels.Add(label);
            generalTab.Controls.Add(label);
        }
        // The grid's check and type cells hold the texts the kiosk compares (MainWindow.StepRules.cs, MainWindow.Component.cs).
        visibleColumn.TrueValue = StringTable.Get(-2080720497);
        visibleColumn.FalseValue = string.Empty;
        typeColumn.Items.Add(StringTable.Get(-2080720740));
        typeColumn.Items.Add(StringTable.Get(-2080724926));
        ti();
    }

    /// <summary>Marks the chosen menu label and shows its page.</summary>
    private void tk(object sender, EventArgs e)
    {
        Label chosen = (Label)sender;
        foreach (Label label in labels)
        {
            label.BackColor = label == chosen ? Color.FromArgb(33, 33, 33) : Color.Transparent;
        }
        rootTabs.SelectedIndex = labels.IndexOf(chosen);
    }

    /// <summary>
    /// Returns the box's state after the licence check of the given level: a ticked box whose
    /// level is not licensed is unticked (the message shows once the form is loaded).
    /// </summary>
    private bool ti(CheckBox box, int level)
    {
        if (box.Checked && !AppConfig.bmp(level, loaded))
        {
            box.Checked = false;
        }
        return box.Checked;
    }

    /// <summary>Lists the first AfterPrintItemCount values of RepeatCounts.</summary>
    private void tn()
    {
        itemList.Items.Clear();
        for (int i = 0; i < AppConfig.AfterPrintItemCount; i++)
        {
            itemList.Items.Add(AppConfig.RepeatCounts[i]);
        }
    }

    /// <summary>Fills every control from AppConfig (at start and after another event is chosen).</summary>
    private void ti()
    {
        loaded = false;
        enableLogCheck.Checked = AppConfig.big;
        verboseCheck.Checked = AppConfig.bii;
        backupCheck.Checked = AppConfig.ActivityDEnabled;
        autoSaveCheck.Checked = AppConfig.ActivityEEnabled;
        spellCheck.Checked = AppConfig.bil;
        autoStartCheck.Checked = AppConfig.bih;
        bimCheck.Checked = AppConfig.bim;
        binCheck.Checked = AppConfig.bin;
        intervalTextBox.Text = AppConfig.PhotoCount.ToString();
        timeoutTextBox.Text = AppConfig.bhv.ToString();
        bhwBox.Text = AppConfig.IdleSeconds.ToString();
        arxCheck.Checked = AppConfig.arx;
        rotateCheck.Checked = AppConfig.avd;
        sizeLargeRadio.Checked = AppConfig.axs == 0;
        sizeMediumRadio.Checked = AppConfig.axs == 1;
        sizeSmallRadio.Checked = AppConfig.axs == 2;
        portTextBox.Text = AppConfig.MenuScreenItemCount.ToString();
        FillList(pluginList, AppConfig.bbm);
        FillList(rowList, AppConfig.bbn);

        showHintsCheck.Checked = AppConfig.bdt;
        bduCheck.Checked = AppConfig.bdu;
        bdvBox.Text = AppConfig.bdv.ToString();
        notifyCheck.Checked = AppConfig.bds;
        startupCheck.Checked = AppConfig.AskUserName;
        secureCheck.Checked = AppConfig.AskUserId;
        rememberCheck.Checked = AppConfig.AskEmail;
        mouseAccelCheck.Checked = AppConfig.NameRequired;
        mouseSmoothCheck.Checked = AppConfig.IdRequired;
        mouseNotchCheck.Checked = AppConfig.ValidateEmail;
        syncCheck.Checked = AppConfig.bkm;
        forceCheck.Checked = AppConfig.bkn;
        miscCheck.Checked = AppConfig.ayk;
        alignLeftRadio.Checked = AppConfig.bdy == 0;
        alignCenterRadio.Checked = AppConfig.bdy == 1;
        alignRightRadio.Checked = AppConfig.bdy == 2;
        anchorTopRadio.Checked = AppConfig.beb == 0;
        anchorMidRadio.Checked = AppConfig.beb == 1;
        anchorBottomRadio.Checked = AppConfig.beb == 2;
        zoomSmallRadio.Checked = AppConfig.ZoomIndex == 0;
        zoomMedRadio.Checked = AppConfig.ZoomIndex == 1;
        zoomLargeRadio.Checked = AppConfig.ZoomIndex == 2;
        viewListRadio.Checked = AppConfig.ViewIndex == 0;
        viewGridRadio.Checked = AppConfig.ViewIndex == 1;
        viewTreeRadio.Checked = AppConfig.ViewIndex == 2;
        if (AppConfig.bma < bmaCombo.Items.Count)
        {
            bmaCombo.SelectedIndex = AppConfig.bma;
        }
        blzBox.Text = AppConfig.blz.ToString();
        bmbCheck.Checked = AppConfig.bmb;
        bmcCheck.Checked = AppConfig.bmc;
        RefreshPreview();
        ignoreCaseCheck.Checked = AppConfig.bgd;
        confirmExitCheck.Checked = AppConfig.bgo;
        bgeCheck.Checked = AppConfig.bge;
        cacheCheck.Checked = AppConfig.bgf;
        bggCheck.Checked = AppConfig.bgg;
        compactViewCheck.Checked = AppConfig.bgm;
        bmfCheck.Checked = AppConfig.bmf;
        opacityTrack.Value = Math.Max(opacityTrack.Minimum, Math.Min(opacityTrack.Maximum, (int)(AppConfig.asp * 100)));
        UpdateOpacityLabel();
        sortNameRadio.Checked = AppConfig.auk == 0;
        sortDateRadio.Checked = AppConfig.auk == 1;
        sortSizeRadio.Checked = AppConfig.auk == 2;

        hideCheck.Checked = AppConfig.bkh;
        lockCheck.Checked = AppConfig.bki;
        minimizeCheck.Checked = AppConfig.bkj;
        autoRefreshCheck.Checked = AppConfig.bkk;
        compressCheck.Checked = AppConfig.bkl;
        wrapCheck.Checked = AppConfig.ReviewAutoRepeatA;
        sortCheck.Checked = AppConfig.ReviewAutoRepeatB;
        trayCheck.Checked = AppConfig.ReviewAutoRepeatC;
        purgeCheck.Checked = AppConfig.ReviewAutoRepeatD;
        autoCompleteCheck.Checked = AppConfig.ReviewAutoRepeatE;
        lifeBox.Text = AppConfig.ReviewRepeatCountA.ToString();
        ageBox.Text = AppConfig.ReviewRepeatCountB.ToString();
        sizeBox.Text = AppConfig.ReviewRepeatCountC.ToString();
        fileCountBox.Text = AppConfig.ReviewRepeatCountD.ToString();
        separatorTextBox.Text = AppConfig.ReviewRepeatCountE.ToString();

        beqCheck.Checked = AppConfig.beq;
        birBox.Text = AppConfig.MaxVideoMails.ToString();
        posTopRadio.Checked = AppConfig.ben == 1;
        posBottomRadio.Checked = AppConfig.ben == 2;
        placeStartRadio.Checked = AppConfig.ben == 3;
        berCheck.Checked = AppConfig.ber;
        bipBox.Text = AppConfig.MaxPhotoMails.ToString();
        alertCheck.Checked = AppConfig.ActivityBSoundEnabled;
        animateCheck.Checked = AppConfig.beu;
        posLeftRadio.Checked = AppConfig.beo == 1;
        posRightRadio.Checked = AppConfig.beo == 2;
        placeCenterRadio.Checked = AppConfig.beo == 3;
        besCheck.Checked = AppConfig.bes;
        biqBox.Text = AppConfig.MaxMessageMails.ToString();
        encUtf8Radio.Checked = AppConfig.bep == 1;
        encAnsiRadio.Checked = AppConfig.bep == 2;
        placeEndRadio.Checked = AppConfig.bep == 3;

        modeAutoRadio.Checked = AppConfig.bgi == 1;
        modeManualRadio.Checked = AppConfig.bgi != 1;
        bisBox.Text = AppConfig.bis.ToString();
        bgjCheck.Checked = AppConfig.bgj;
        bitBox.Text = AppConfig.MaxPhotoPrints.ToString();
        azkCheck.Checked = AppConfig.azk;
        azlBox.Text = AppConfig.AfterPrintItemCount.ToString();
        tn();
        indexCheck.Checked = AppConfig.ActivityBTrimEnabled;
        tooltipCheck.Checked = AppConfig.ActivityBSpeedEnabled;
        previewCheck.Checked = AppConfig.bjg;
        wordWrapCheck.Checked = AppConfig.BackgroundChangeAllowed;

        bcqBox.Text = AppConfig.bcq.ToString();
        bcrBox.Text = AppConfig.bcr.ToString();
        // bcu first: clearing it clears bcy and bdc.
        bcuCheck.Checked = AppConfig.bcu;
        headerCheck.Checked = AppConfig.RightListOptionA;
        gridLinesCheck.Checked = AppConfig.RightListOptionB;
        zebraCheck.Checked = AppConfig.RightListOptionC;
        bcyCheck.Checked = AppConfig.bcy;
        bczCheck.Checked = AppConfig.QueueListOptionA;
        bdaCheck.Checked = AppConfig.QueueListOptionB;
        bdbCheck.Checked = AppConfig.QueueListOptionC;
        bcsBox.Text = AppConfig.bcs.ToString();
        bdcCheck.Checked = AppConfig.bdc;
        autoPaperCheck.Checked = AppConfig.HistoryListOptionA;
        bdeCheck.Checked = AppConfig.HistoryListOptionB;
        bdfCheck.Checked = AppConfig.HistoryListOptionC;
        bctBox.Text = AppConfig.bct.ToString();
        previewOnlyCheck.Checked = AppConfig.TemplateAfterSticker;
        bmeCheck.Checked = AppConfig.InvisibleButtons;
        logEnabledCheck.Checked = AppConfig.bea;

        // Entry 0 is the default event, as in SelectionForm; the others are ChoiceItems.
        choiceCombo.Items.Clear();
        choiceCombo.Items.Add(LocalizationHelper.GetString(30100) + " (" + AppConfig.GetBoothName(AppConfig.ayt));
        choiceCombo.SelectedIndex = 0;
        for (int i = 0; i < AppConfig.Booths.Count; i++)
        {
            object item = AppConfig.Booths[i];
            choiceCombo.Items.Add(item);
            if (((AppConfig.ChoiceItem)item).Index == AppConfig.BoothIndex)
            {
                choiceCombo.SelectedIndex = i + 1;
            }
        }

        LoadEntries();
        useSslCheck.Checked = AppConfig.bee;
        userTextBox.Text = AppConfig.bgn;
        hostTextBox.Text = AppConfig.avw;
        nameFilterBox.Text = AppConfig.NameFilter;
        filterPathBox.Text = AppConfig.FilterPath;
        formatCsvRadio.Checked = AppConfig.bdz == 0;
        formatXmlRadio.Checked = AppConfig.bdz == 1;
        formatJsonRadio.Checked = AppConfig.bdz == 2;
        formatTextRadio.Checked = AppConfig.bdz == 3;
        levelDebugRadio.Checked = AppConfig.bec == 0;
        levelInfoRadio.Checked = AppConfig.bec == 1;
        levelErrorRadio.Checked = AppConfig.bec == 2;
        levelWarnRadio.Checked = AppConfig.bec == 3;
        pluginNoneRadio.Checked = AppConfig.bed == 0;
        pluginMidRadio.Checked = AppConfig.bed == 1;
        pluginLowRadio.Checked = AppConfig.bed == 2;
        pluginOffRadio.Checked = AppConfig.bed == 3;
        formatNameLabel.Text = string.Join(", ", AppConfig.bbm.ConvertAll(Path.GetFileName));
        levelNameLabel.Text = string.Join(", ", AppConfig.bbn.ConvertAll(Path.GetFileName));
        pluginNameLabel.Text = Path.GetFileName(AppConfig.bkc);
        loaded = true;
    }

    private static void FillList(ListBox list, List<string> files)
    {
        list.Items.Clear();
        foreach (string file in files)
        {
            list.Items.Add(Path.GetFileName(file));
        }
    }

    /// <summary>
    /// Lets the operator pick one image or several in the picker, starting in the given folder;
    /// returns null when the picker is cancelled.
    /// </summary>
    private static List<string> PickImages(string folder, bool single)
    {
        ImagePickerDialog dialog = new ImagePickerDialog(folder, true, folder, single, false, false, true, false, false, false, true, false, 0);
        return dialog.IsConfirmed ? new List<string>(dialog.SelectedFiles) : null;
    }

    /// <summary>
    /// Shows the entries of Steps, one row each: an entry's fields are joined by StepFieldSeparator in column order
    /// (BuildArgumentString), the fields the kiosk reads as bbv[0] to bbv[8].
    /// </summary>
    private void LoadEntries()
    {
        entryGrid.Rows.Clear();
        foreach (string entry in AppConfig.Steps)
        {
            string[] fields = entry.Split(new string[] { AppConfig.StepFieldSeparator.ToString() }, StringSplitOptions.None);
            int row = entryGrid.Rows.Add();
            for (int i = 0; i < fields.Length && i < entryGrid.ColumnCount; i++)
            {
                DataGridViewComboBoxColumn combo = entryGrid.Columns[i] as DataGridViewComboBoxColumn;
                if (combo != null && !combo.Items.Contains(fields[i]))
                {
                    combo.Items.Add(fields[i]);
                }
                entryGrid.Rows[row].Cells[i].Value = fields[i];
            }
        }
    }

    /// <summary>Writes the rows back into Steps; OptionsEdited is set only when that changes it.</summary>
    private void StoreEntries()
    {
        entryGrid.EndEdit();
        List<string> entries = new List<string>();
        foreach (DataGridViewRow row in entryGrid.Rows)
        {
            string[] fields = new string[entryGrid.ColumnCount];
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = Convert.ToString(row.Cells[i].Value);
            }
            entries.Add(string.Join(AppConfig.StepFieldSeparator.ToString(), fields));
        }
        if (string.Join("\n", entries) != string.Join("\n", AppConfig.Steps))
        {
            AppConfig.Steps.Clear();
            AppConfig.Steps.AddRange(entries);
            AppConfig.OptionsEdited = true;
        }
    }

    private void ControlClicked(object sender, EventArgs e)
    {
        AppConfig.OptionsEdited = true;
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
        StoreEntries();
        AppConfig.SaveSettings();
        AppConfig.OptionsEdited = false;
        DialogResult = DialogResult.OK;
        Close();
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// Closed without OK (Cancel or the close box), the form undoes the changes it made: the
    /// saved settings are read back.
    /// </summary>
    private void OptionsFormClosing(object sender, FormClosingEventArgs e)
    {
        if (DialogResult != DialogResult.OK && AppConfig.OptionsEdited)
        {
            AppConfig.LoadSettings();
            AppConfig.OptionsEdited = false;
        }
    }

    private void OptionsFormResizeEnd(object sender, EventArgs e)
    {
    }

    private void MainTabsSelected(object sender, TabControlEventArgs e)
    {
        StoreEntries();
    }

    // Modes (AppConfig.IsAnyModeActive), photo count and video length, as the setup wizard sets them.
    private void EnableLogChanged(object sender, EventArgs e)
    {
        AppConfig.big = enableLogCheck.Checked;
    }

    private void VerboseChanged(object sender, EventArgs e)
    {
        AppConfig.bii = verboseCheck.Checked;
    }

    private void BackupChanged(object sender, EventArgs e)
    {
        AppConfig.ActivityDEnabled = ti(backupCheck, 1);
    }

    private void AutoSaveChanged(object sender, EventArgs e)
    {
        AppConfig.ActivityEEnabled = autoSaveCheck.Checked;
    }

    private void SpellCheckChanged(object sender, EventArgs e)
    {
        AppConfig.bil = spellCheck.Checked;
    }

    private void IntervalTextBoxLeave(object sender, EventArgs e)
    {
        AppConfig.PhotoCount = AppConfig.ReadClampedInt(intervalTextBox, 1, 10);
    }

    private void TimeoutTextBoxLeave(object sender, EventArgs e)
    {
        AppConfig.bhv = AppConfig.ReadClampedInt(timeoutTextBox, 5, 9999);
    }

    private void RotateChanged(object sender, EventArgs e)
    {
        AppConfig.avd = rotateCheck.Checked;
    }

    private void SizeLargeChanged(object sender, EventArgs e)
    {
        if (sizeLargeRadio.Checked)
            AppConfig.axs = 0;
    }

    private void SizeMediumChanged(object sender, EventArgs e)
    {
        if (sizeMediumRadio.Checked)
            AppConfig.axs = 1;
    }

    private void SizeSmallChanged(object sender, EventArgs e)
    {
        if (sizeSmallRadio.Checked)
            AppConfig.axs = 2;
    }

    private void PortTextBoxLeave(object sender, EventArgs e)
    {
        AppConfig.MenuScreenItemCount = AppConfig.ReadClampedInt(portTextBox, 1, 10);
    }

    private void PortTextBoxKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
            PortTextBoxLeave(null, null);
    }

    private void PluginListClick(object sender, EventArgs e)
    {
        FormatButtonClick(null, null);
    }

    private void RowListClick(object sender, EventArgs e)
    {
        LevelButtonClick(null, null);
    }

    private void ShowHintsChanged(object sender, EventArgs e)
    {
        AppConfig.bdt = showHintsCheck.Checked;
    }

    private void NotifyChanged(object sender, EventArgs e)
    {
        AppConfig.bds = notifyCheck.Checked;
    }

    private void BrowseButtonClick(object sender, EventArgs e)
    {
        Process.Start(AppConfig.GetWorkingFilePath());
    }

    private void ResetButtonClick(object sender, EventArgs e)
    {
        AppConfig.ResetDefaults();
        ti();
        AppConfig.OptionsEdited = true;
    }

    // Element switches per screen: three rows, two columns, and two more below (MainWindow.StepRules.cs).
    private void StartupChanged(object sender, EventArgs e)
    {
        AppConfig.AskUserName = startupCheck.Checked;
    }

    private void SecureChanged(object sender, EventArgs e)
    {
        AppConfig.AskUserId = secureCheck.Checked;
    }

    private void RememberChanged(object sender, EventArgs e)
    {
        AppConfig.AskEmail = rememberCheck.Checked;
    }

    private void MouseAccelChanged(object sender, EventArgs e)
    {
        AppConfig.NameRequired = mouseAccelCheck.Checked;
    }

    private void MouseSmoothChanged(object sender, EventArgs e)
    {
        AppConfig.IdRequired = mouseSmoothCheck.Checked;
    }

    private void MouseNotchChanged(object sender, EventArgs e)
    {
        AppConfig.ValidateEmail = mouseNotchCheck.Checked;
    }

    private void SyncChanged(object sender, EventArgs e)
    {
        AppConfig.bkm = syncCheck.Checked;
    }

    private void ForceChanged(object sender, EventArgs e)
    {
        AppConfig.bkn = forceCheck.Checked;
    }

    private void MiscChanged(object sender, EventArgs e)
    {
        AppConfig.ayk = miscCheck.Checked;
    }

    private void AlignLeftChanged(object sender, EventArgs e)
    {
        if (alignLeftRadio.Checked)
            AppConfig.bdy = 0;
    }

    private void AlignCenterChanged(object sender, EventArgs e)
    {
        if (alignCenterRadio.Checked)
            AppConfig.bdy = 1;
    }

    private void AlignRightChanged(object sender, EventArgs e)
    {
        if (alignRightRadio.Checked)
            AppConfig.bdy = 2;
    }

    private void AnchorTopChanged(object sender, EventArgs e)
    {
        if (anchorTopRadio.Checked)
            AppConfig.beb = 0;
    }

    private void AnchorMidChanged(object sender, EventArgs e)
    {
        if (anchorMidRadio.Checked)
            AppConfig.beb = 1;
    }

    private void AnchorBottomChanged(object sender, EventArgs e)
    {
        if (anchorBottomRadio.Checked)
            AppConfig.beb = 2;
    }

    /// <summary>Writes the settings as they stand and copies them to a file the operator picks.</summary>
    private void ExportButtonClick(object sender, EventArgs e)
    {
        StoreEntries();
        AppConfig.SaveSettings();
        AppConfig.OptionsEdited = false;
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.FileName = Path.GetFileName(AppConfig.SettingsFilePath);
            if (dialog.ShowDialog(this) == DialogResult.OK)
                File.Copy(AppConfig.SettingsFilePath, dialog.FileName, true);
        }
    }

    /// <summary>Makes a settings file the operator picks the chosen event's settings and shows them.</summary>
    private void ImportButtonClick(object sender, EventArgs e)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            File.Copy(dialog.FileName, AppConfig.SettingsFilePath, true);
        }
        AppConfig.LoadSettings();
        ti();
        AppConfig.OptionsEdited = true;
    }

    private void ZoomSmallChanged(object sender, EventArgs e)
    {
        if (zoomSmallRadio.Checked)
            AppConfig.ZoomIndex = 0;
    }

    private void ZoomMedChanged(object sender, EventArgs e)
    {
        if (zoomMedRadio.Checked)
            AppConfig.ZoomIndex = 1;
    }

    private void ZoomLargeChanged(object sender, EventArgs e)
    {
        if (zoomLargeRadio.Checked)
            AppConfig.ZoomIndex = 2;
    }

    private void ViewListChanged(object sender, EventArgs e)
    {
        if (viewListRadio.Checked)
            AppConfig.ViewIndex = 0;
    }

    private void ViewGridChanged(object sender, EventArgs e)
    {
        if (viewGridRadio.Checked)
            AppConfig.ViewIndex = 1;
    }

    private void ViewTreeChanged(object sender, EventArgs e)
    {
        if (viewTreeRadio.Checked)
            AppConfig.ViewIndex = 2;
    }

    private void IgnoreCaseChanged(object sender, EventArgs e)
    {
        AppConfig.bgd = ignoreCaseCheck.Checked;
    }

    private void ConfirmExitChanged(object sender, EventArgs e)
    {
        AppConfig.bgo = confirmExitCheck.Checked;
    }

    private void CacheChanged(object sender, EventArgs e)
    {
        AppConfig.bgf = cacheCheck.Checked;
    }

    private void CompactViewChanged(object sender, EventArgs e)
    {
        AppConfig.bgm = compactViewCheck.Checked;
    }

    private void SortNameChanged(object sender, EventArgs e)
    {
        if (sortNameRadio.Checked)
            AppConfig.auk = 0;
    }

    private void SortDateChanged(object sender, EventArgs e)
    {
        if (sortDateRadio.Checked)
            AppConfig.auk = 1;
    }

    private void SortSizeChanged(object sender, EventArgs e)
    {
        if (sortSizeRadio.Checked)
            AppConfig.auk = 2;
    }

    // Five rows: output on, repeat on (licence 1, as in the setup wizard) and repeat count.
    private void HideChanged(object sender, EventArgs e)
    {
        AppConfig.bkh = hideCheck.Checked;
    }

    private void LockChanged(object sender, EventArgs e)
    {
        AppConfig.bki = lockCheck.Checked;
    }

    private void MinimizeChanged(object sender, EventArgs e)
    {
        AppConfig.bkj = minimizeCheck.Checked;
    }

    private void AutoRefreshChanged(object sender, EventArgs e)
    {
        AppConfig.bkk = autoRefreshCheck.Checked;
    }

    private void CompressChanged(object sender, EventArgs e)
    {
        AppConfig.bkl = compressCheck.Checked;
    }

    private void WrapChanged(object sender, EventArgs e)
    {
        AppConfig.ReviewAutoRepeatA = ti(wrapCheck, 1);
    }

    private void SortChanged(object sender, EventArgs e)
    {
        AppConfig.ReviewAutoRepeatB = ti(sortCheck, 1);
    }

    private void TrayChanged(object sender, EventArgs e)
    {
        AppConfig.ReviewAutoRepeatC = ti(trayCheck, 1);
    }

    private void PurgeChanged(object sender, EventArgs e)
    {
        AppConfig.ReviewAutoRepeatD = ti(purgeCheck, 1);
    }

    private void AutoCompleteChanged(object sender, EventArgs e)
    {
        AppConfig.ReviewAutoRepeatE = ti(autoCompleteCheck, 1);
    }

    private void LifeBoxLeave(object sender, EventArgs e)
    {
        AppConfig.ReviewRepeatCountA = AppConfig.ReadClampedInt(lifeBox, 1, 99);
    }

    private void AgeBoxLeave(object sender, EventArgs e)
    {
        AppConfig.ReviewRepeatCountB = AppConfig.ReadClampedInt(ageBox, 1, 99);
    }

    private void SizeBoxLeave(object sender, EventArgs e)
    {
        AppConfig.ReviewRepeatCountC = AppConfig.ReadClampedInt(sizeBox, 1, 99);
    }

    private void FileCountBoxLeave(object sender, EventArgs e)
    {
        AppConfig.ReviewRepeatCountD = AppConfig.ReadClampedInt(fileCountBox, 1, 99);
    }

    private void SeparatorTextBoxLeave(object sender, EventArgs e)
    {
        AppConfig.ReviewRepeatCountE = AppConfig.ReadClampedInt(separatorTextBox, 1, 99);
    }

    // Each group's three radios choose 1 to 3 of ben, beo and bep (MainWindow.StepRules.cs, MainWindow.Component.cs).
    private void PosTopChanged(object sender, EventArgs e)
    {
        if (posTopRadio.Checked)
            AppConfig.ben = 1;
    }

    private void PosBottomChanged(object sender, EventArgs e)
    {
        if (posBottomRadio.Checked)
            AppConfig.ben = 2;
    }

    private void PlaceStartChanged(object sender, EventArgs e)
    {
        if (placeStartRadio.Checked)
            AppConfig.ben = 3;
    }

    private void PosLeftChanged(object sender, EventArgs e)
    {
        if (posLeftRadio.Checked)
            AppConfig.beo = 1;
    }

    private void PosRightChanged(object sender, EventArgs e)
    {
        if (posRightRadio.Checked)
            AppConfig.beo = 2;
    }

    private void PlaceCenterChanged(object sender, EventArgs e)
    {
        if (placeCenterRadio.Checked)
            AppConfig.beo = 3;
    }

    private void EncUtf8Changed(object sender, EventArgs e)
    {
        if (encUtf8Radio.Checked)
            AppConfig.bep = 1;
    }

    private void EncAnsiChanged(object sender, EventArgs e)
    {
        if (encAnsiRadio.Checked)
            AppConfig.bep = 2;
    }

    private void PlaceEndChanged(object sender, EventArgs e)
    {
        if (placeEndRadio.Checked)
            AppConfig.bep = 3;
    }

    // Print yes / no beside the copies box, as the setup wizard sets bgi.
    private void ModeAutoChanged(object sender, EventArgs e)
    {
        // Printing asks for licence level 1, as in the setup wizard.
        if (modeAutoRadio.Checked && AppConfig.bmp(1, loaded))
            AppConfig.bgi = 1;
        else if (modeAutoRadio.Checked)
            modeManualRadio.Checked = true;
    }

    private void ModeManualChanged(object sender, EventArgs e)
    {
        if (modeManualRadio.Checked)
            AppConfig.bgi = 0;
    }

    private void IndexChanged(object sender, EventArgs e)
    {
        AppConfig.ActivityBTrimEnabled = indexCheck.Checked;
    }

    private void TooltipChanged(object sender, EventArgs e)
    {
        AppConfig.ActivityBSpeedEnabled = tooltipCheck.Checked;
    }

    private void PreviewChanged(object sender, EventArgs e)
    {
        AppConfig.bjg = previewCheck.Checked;
    }

    private void WordWrapChanged(object sender, EventArgs e)
    {
        AppConfig.BackgroundChangeAllowed = wordWrapCheck.Checked;
    }

    // The row beside QueueListOptionA, QueueListOptionB and QueueListOptionC on the same page (ProjectorWindow.cs reads them together).
    private void HeaderChanged(object sender, EventArgs e)
    {
        AppConfig.RightListOptionA = ti(headerCheck, 3);
    }

    private void GridLinesChanged(object sender, EventArgs e)
    {
        AppConfig.RightListOptionB = ti(gridLinesCheck, 3);
    }

    private void ZebraChanged(object sender, EventArgs e)
    {
        AppConfig.RightListOptionC = ti(zebraCheck, 3);
    }

    private void PreviewOnlyChanged(object sender, EventArgs e)
    {
        AppConfig.TemplateAfterSticker = previewOnlyCheck.Checked;
    }

    private void LogEnabledChanged(object sender, EventArgs e)
    {
        AppConfig.bea = logEnabledCheck.Checked;
    }

    private void ListScrollScrolled(object sender, ScrollEventArgs e)
    {
        rightPanel.Top = -1 - e.NewValue;
    }

    // The entries of Steps (the questions ActivityEEnabled needs).
    private void AddButtonClick(object sender, EventArgs e)
    {
        int row = entryGrid.Rows.Add();
        entryGrid.Rows[row].Cells[noteColumn.Index].Value = (row + 1).ToString();
        entryGrid.Rows[row].Cells[formatColumn.Index].Value = formatColumn.Items[0];
        entryGrid.Rows[row].Cells[unitColumn.Index].Value = unitColumn.Items[0];
        entryGrid.Rows[row].Cells[visibleColumn.Index].Value = visibleColumn.FalseValue;
        entryGrid.Rows[row].Cells[typeColumn.Index].Value = typeColumn.Items[0];
        entryGrid.CurrentCell = entryGrid.Rows[row].Cells[orderColumn.Index];
        StoreEntries();
    }

    private void EditButtonClick(object sender, EventArgs e)
    {
        if (entryGrid.CurrentRow != null)
        {
            entryGrid.CurrentCell = entryGrid.CurrentRow.Cells[orderColumn.Index];
            entryGrid.BeginEdit(true);
        }
    }

    private void DeleteButtonClick(object sender, EventArgs e)
    {
        if (entryGrid.CurrentRow != null)
        {
            entryGrid.Rows.Remove(entryGrid.CurrentRow);
            StoreEntries();
        }
    }

    /// <summary>Moves the current entry one place up.</summary>
    private void MoveButtonClick(object sender, EventArgs e)
    {
        if (entryGrid.CurrentRow == null || entryGrid.CurrentRow.Index == 0)
            return;
        int index = entryGrid.CurrentRow.Index;
        DataGridViewRow row = entryGrid.CurrentRow;
        entryGrid.EndEdit();
        entryGrid.Rows.RemoveAt(index);
        entryGrid.Rows.Insert(index - 1, row);
        entryGrid.CurrentCell = row.Cells[orderColumn.Index];
        StoreEntries();
    }

    /// <summary>
    /// The read-only cells are filled by a click: the path cell picks its file, and the number
    /// answers and their steps (AnswerTexts, AnswerTargets) take a text, one a line, typed with the
    /// literal \n of the one-line texts.
    /// </summary>
    private void EntryGridCellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0 && (e.ColumnIndex == valueColumn.Index || e.ColumnIndex == nameColumn.Index))
        {
            DataGridViewCell cell = entryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            string text = AppConfig.EscapeLineBreaks(Convert.ToString(cell.Value));
            if (AppConfig.ShowInputDialog(cell.OwningColumn.HeaderText, cell.OwningColumn.HeaderText, 32767, ref text) == DialogResult.OK)
            {
                cell.Value = AppConfig.UnescapeLineBreaks(text);
                StoreEntries();
            }
            return;
        }
        if (e.RowIndex < 0 || e.ColumnIndex != widthColumn.Index)
            return;
        List<string> files = PickImages(AppConfig.ImageLibraryFolder, true);
        if (files != null && files.Count > 0)
        {
            entryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = files[0];
            StoreEntries();
        }
    }

    /// <summary>A combo cell opens on the first click.</summary>
    private void EntryGridCellEnter(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0 && entryGrid.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            entryGrid.BeginEdit(true);
    }

    /// <summary>A stored text the combo does not list stays as it is.</summary>
    private void EntryGridDataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        e.ThrowException = false;
    }

    private void EntryGridEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        ComboBox combo = e.Control as ComboBox;
        if (combo != null)
        {
            combo.SelectionChangeCommitted -= CommitCombo;
            combo.SelectionChangeCommitted += CommitCombo;
        }
    }

    private void CommitCombo(object sender, EventArgs e)
    {
        entryGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }

    private void UseSslChanged(object sender, EventArgs e)
    {
        AppConfig.bee = useSslCheck.Checked;
    }

    private void UserTextChanged(object sender, EventArgs e)
    {
        AppConfig.bgn = userTextBox.Text;
    }

    /// <summary>Picks the text file whose content a text panel shows (TextEditorPanel, bgn).</summary>
    private void BrowseFilterButtonClick(object sender, EventArgs e)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
                userTextBox.Text = dialog.FileName;
        }
    }

    private void HostTextChanged(object sender, EventArgs e)
    {
        AppConfig.avw = hostTextBox.Text;
    }

    private void NameFilterChanged(object sender, EventArgs e)
    {
        AppConfig.NameFilter = nameFilterBox.Text;
    }

    private void FilterPathChanged(object sender, EventArgs e)
    {
        AppConfig.FilterPath = filterPathBox.Text;
    }

    // Three groups: a choice 0 to 3 each (bdz and bec equal to 2 show the pages of bbm and bbn,
    // MainWindow.Component.cs) and the button for that group's images.
    private void FormatCsvChanged(object sender, EventArgs e)
    {
        if (formatCsvRadio.Checked)
            AppConfig.bdz = 0;
    }

    private void FormatXmlChanged(object sender, EventArgs e)
    {
        if (formatXmlRadio.Checked)
            AppConfig.bdz = 1;
    }

    private void FormatJsonChanged(object sender, EventArgs e)
    {
        if (formatJsonRadio.Checked)
            AppConfig.bdz = 2;
    }

    private void FormatTextRadioChanged(object sender, EventArgs e)
    {
        if (formatTextRadio.Checked)
            AppConfig.bdz = 3;
    }

    private void FormatButtonClick(object sender, EventArgs e)
    {
        List<string> files = PickImages(AppConfig.bao, false);
        if (files != null)
        {
            AppConfig.bbm = files;
            FillList(pluginList, files);
            formatNameLabel.Text = string.Join(", ", files.ConvertAll(Path.GetFileName));
            AppConfig.OptionsEdited = true;
        }
    }

    private void LevelDebugChanged(object sender, EventArgs e)
    {
        if (levelDebugRadio.Checked)
            AppConfig.bec = 0;
    }

    private void LevelInfoChanged(object sender, EventArgs e)
    {
        if (levelInfoRadio.Checked)
            AppConfig.bec = 1;
    }

    private void LevelErrorChanged(object sender, EventArgs e)
    {
        if (levelErrorRadio.Checked)
            AppConfig.bec = 2;
    }

    private void LevelWarnChanged(object sender, EventArgs e)
    {
        if (levelWarnRadio.Checked)
            AppConfig.bec = 3;
    }

    private void LevelButtonClick(object sender, EventArgs e)
    {
        List<string> files = PickImages(AppConfig.bap, false);
        if (files != null)
        {
            AppConfig.bbn = files;
            FillList(rowList, files);
            levelNameLabel.Text = string.Join(", ", files.ConvertAll(Path.GetFileName));
            AppConfig.OptionsEdited = true;
        }
    }

    private void PluginNoneChanged(object sender, EventArgs e)
    {
        if (pluginNoneRadio.Checked)
            AppConfig.bed = 0;
    }

    private void PluginMidChanged(object sender, EventArgs e)
    {
        if (pluginMidRadio.Checked)
            AppConfig.bed = 1;
    }

    private void PluginLowChanged(object sender, EventArgs e)
    {
        if (pluginLowRadio.Checked)
            AppConfig.bed = 2;
    }

    private void PluginOffChanged(object sender, EventArgs e)
    {
        if (pluginOffRadio.Checked)
            AppConfig.bed = 3;
    }

    /// <summary>Picks the background image kept in bkc, as the setup wizard picks WizardBackgroundFile.</summary>
    private void PluginConfigButtonClick(object sender, EventArgs e)
    {
        List<string> files = PickImages(AppConfig.BackgroundsFolder, true);
        if (files != null && files.Count > 0)
        {
            AppConfig.bkc = files[0];
            pluginNameLabel.Text = Path.GetFileName(files[0]);
            AppConfig.OptionsEdited = true;
        }
    }
}
