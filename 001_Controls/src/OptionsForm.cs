/*
 * Event handlers for an options form that copy each control's current value into static AppConfig
 * members as the control changes. Check boxes are stored either straight from Checked or through
 * ti, and numeric boxes through AppConfig.ReadClampedInt with a lower and upper bound for each
 * field. A few handlers also set Checked on other boxes: alert and animate are kept linked, and
 * clearing bcu clears two other boxes. AppConfig.OptionsEdited is raised by the image picker, the
 * choice combo and MarkDirty. The list editor writes into AppConfig.RepeatCounts at the list's
 * selected index.
 */
using System;
using System.Windows.Forms;
using App.Controls;

public sealed partial class OptionsForm : Form
{
    private void BgeChanged(object sender, EventArgs e)
    {
        // Checked is read directly here rather than through ti, as BggChanged and BinChanged also
        // do.
        AppConfig.bge = bgeCheck.Checked;
    }

    private void BggChanged(object sender, EventArgs e)
    {
        AppConfig.bgg = bggCheck.Checked;
    }

    private void BduChanged(object sender, EventArgs e)
    {
        AppConfig.bdu = ti(bduCheck, 3);
    }

    private void BdvChanged(object sender, EventArgs e)
    {
        // The bounds 1 and 4 passed here are also used for bcq, bcr, bcs and bct.
        AppConfig.bdv = AppConfig.ReadClampedInt(bdvBox, 1, 4);
    }

    private void FirstLabelClicked(object sender, EventArgs e)
    {
        tk(labels[0], null);
    }

    private void BmaChanged(object sender, EventArgs e)
    {
        AppConfig.bma = bmaCombo.SelectedIndex;
    }

    private void RefreshPreview()
    {
        // File.Exists returns false for a null or empty path as well as for a missing file, so any
        // of these cases clears the preview.
        if (System.IO.File.Exists(AppConfig.LogoFile))
        {
            logoBox.Image = AppConfig.LoadImage(AppConfig.LogoFile, true);
            logoBox.BorderStyle = BorderStyle.None;
        }
        else
        {
            logoBox.Image = null;
            // The single border keeps the empty picture box visible as a frame when there is no
            // image to show.
            logoBox.BorderStyle = BorderStyle.FixedSingle;
        }
    }

    private void BrowseImage(object sender, EventArgs e)
    {
        ImagePickerDialog dialog = new ImagePickerDialog(AppConfig.ImageLibraryFolder, true, AppConfig.ImageLibraryFolder, true, false, false, true, false, false, false, true, false, 0);
        if (dialog.IsConfirmed)
        {
            // Only the first selected file is used. LogoFile receives the path returned by
            // ResizeImageIfNeeded rather than the picked path, and RefreshPreview then loads that
            // stored path.
            AppConfig.LogoFile = AppConfig.ResizeImageIfNeeded(dialog.SelectedFiles[0]);
            RefreshPreview();
            // OptionsEdited is set only when the dialog is confirmed. Cancelling leaves both LogoFile and OptionsEdited
            // unchanged.
            AppConfig.OptionsEdited = true;
        }
    }

    private void BlzChanged(object sender, EventArgs e)
    {
        AppConfig.blz = AppConfig.ReadClampedInt(blzBox, 1, 100);
    }

    private void BmbChanged(object sender, EventArgs e)
    {
        AppConfig.bmb = ti(bmbCheck, 2);
    }

    private void BmcChanged(object sender, EventArgs e)
    {
        AppConfig.bmc = ti(bmcCheck, 2);
    }

    private void BipChanged(object sender, EventArgs e)
    {
        // These four mail and print limits pass 0 as the lower bound, while the other numeric
        // boxes on this form pass 1.
        AppConfig.MaxPhotoMails = AppConfig.ReadClampedInt(bipBox, 0, 99);
    }

    private void BiqChanged(object sender, EventArgs e)
    {
        AppConfig.MaxMessageMails = AppConfig.ReadClampedInt(biqBox, 0, 99);
    }

    private void BirChanged(object sender, EventArgs e)
    {
        AppConfig.MaxVideoMails = AppConfig.ReadClampedInt(birBox, 0, 99);
    }

    private void BisChanged(object sender, EventArgs e)
    {
        AppConfig.bis = AppConfig.ReadClampedInt(bisBox, 1, 99);
    }

    private void BitChanged(object sender, EventArgs e)
    {
        AppConfig.MaxPhotoPrints = AppConfig.ReadClampedInt(bitBox, 0, 99);
    }

    private void BgjChanged(object sender, EventArgs e)
    {
        AppConfig.bgj = ti(bgjCheck, 1);
    }

    private void BerChanged(object sender, EventArgs e)
    {
        AppConfig.ber = ti(berCheck, 2);
    }

    private void BesChanged(object sender, EventArgs e)
    {
        AppConfig.bes = ti(besCheck, 2);
    }

    private void BeqChanged(object sender, EventArgs e)
    {
        AppConfig.beq = ti(beqCheck, 2);
    }

    private void AzlChanged(object sender, EventArgs e)
    {
        AppConfig.AfterPrintItemCount = AppConfig.ReadClampedInt(azlBox, 1, 10);
        tn();
    }

    private void ShowInvalidValue()
    {
        // The text is looked up by numeric id through LocalizationHelper, and EditListItem shows
        // it for every rejected entry.
        MessageDialog.Show(LocalizationHelper.GetString(5660), false, false);
    }

    private void EditListItem(object sender, EventArgs e)
    {

        // SelectedIndex is -1 when nothing is selected. In that case there is no RepeatCounts entry to
        // edit.
        if (itemList.SelectedIndex > -1)
        {
            string str;
            // This relies on itemList and AppConfig.RepeatCounts being in the same order and having the
            // same length.
            var tmp = AppConfig.RepeatCounts[itemList.SelectedIndex];
            str = tmp.ToString();
            // str starts as the current count, so the input dialog opens prefilled. Any result
            // other than OK leaves the entry untouched.
            if (AppConfig.ShowInputDialog(LocalizationHelper.GetString(5661), LocalizationHelper.GetString(5662), 2, ref str) == DialogResult.OK)
            {
                bool valid = true;
                int value = 0;
                try
                {
                    // Text such as "abc" makes Convert.ToInt32 throw FormatException, and
                    // "99999999999" makes it throw OverflowException. Both are caught below and
                    // treated as invalid.
                    value = Convert.ToInt32(str);
                    // Only 1 to 99 is accepted. "0" and "100" parse, but they fail this test and
                    // are not stored. The & operator evaluates both comparisons and gives the same
                    // result as && would.
                    valid = value > 0 & value < 100;
                }
                catch (Exception)
                {
                    valid = false;
                }
                if (valid)
                {
                    AppConfig.RepeatCounts[itemList.SelectedIndex] = value;
                    tn();
                }
                else
                {
                    // Rejected input shows the message and keeps the old count in RepeatCounts.
                    ShowInvalidValue();
                }
            }

        }
    }

    private void HandleKeyDown(object sender, KeyEventArgs e)
    {
        // Keys.Return and Keys.Enter have the same value, so this matches the Enter key under
        // either name.
        if (e.KeyCode == Keys.Return)
        {
            // Pressing Enter applies AfterPrintItemCount straight away, using the same path as the change event.
            AzlChanged(null, null);
        }
    }

    private void AzkChanged(object sender, EventArgs e)
    {
        AppConfig.azk = ti(azkCheck, 1);
    }

    private void BcqChanged(object sender, EventArgs e)
    {
        AppConfig.bcq = AppConfig.ReadClampedInt(bcqBox, 1, 4);
    }

    private void BcrChanged(object sender, EventArgs e)
    {
        AppConfig.bcr = AppConfig.ReadClampedInt((bcrBox), 1, 4);
    }

    private void BcsChanged(object sender, EventArgs e)
    {
        AppConfig.bcs = AppConfig.ReadClampedInt((bcsBox), 1, 4);
    }

    private void BczChanged(object sender, EventArgs e)
    {
        AppConfig.QueueListOptionA = ti(bczCheck, 3);
    }

    private void BdaChanged(object sender, EventArgs e)
    {
        AppConfig.QueueListOptionB = ti(bdaCheck, 3);
    }

    private void BdbChanged(object sender, EventArgs e)
    {
        AppConfig.QueueListOptionC = ti(bdbCheck, 3);
    }

    private void BcyChanged(object sender, EventArgs e)
    {
        AppConfig.bcy = ti(bcyCheck, 3);
    }

    private void BcuChanged(object sender, EventArgs e)
    {
        AppConfig.bcu = ti(bcuCheck, 2);
        if (!AppConfig.bcu)
        {
            // Setting Checked to a different value raises that box's CheckedChanged event.
            // Clearing bcyCheck and bdcCheck therefore also runs any handler attached to them.
            bcyCheck.Checked = false;
            bdcCheck.Checked = false;
        }
    }

    private void BddChanged(object sender, EventArgs e)
    {
        // The value comes from autoPaperCheck and is stored in HistoryListOptionA.
        AppConfig.HistoryListOptionA = ti(autoPaperCheck, 3);
    }

    private void BdeChanged(object sender, EventArgs e)
    {
        AppConfig.HistoryListOptionB = ti(bdeCheck, 3);
    }

    private void BdfChanged(object sender, EventArgs e)
    {
        AppConfig.HistoryListOptionC = ti(bdfCheck, 3);
    }

    private void BdcChanged(object sender, EventArgs e)
    {
        AppConfig.bdc = ti(bdcCheck, 3);
    }

    private void BimChanged(object sender, EventArgs e)
    {
        AppConfig.bim = ti(bimCheck, 2);
    }

    private void BihChanged(object sender, EventArgs e)
    {
        // The value comes from autoStartCheck and is stored in bih.
        AppConfig.bih = ti(autoStartCheck, 2);
    }

    private void BctChanged(object sender, EventArgs e)
    {
        AppConfig.bct = AppConfig.ReadClampedInt(bctBox, 1, 4);
    }

    private void BetChanged(object sender, EventArgs e)
    {
        AppConfig.ActivityBSoundEnabled = ti(alertCheck, 2);
        if (!AppConfig.ActivityBSoundEnabled)
        {
            // Turning alert off turns animate off, and BeuChanged turns alert on whenever animate
            // is on. Through these two boxes, animate is never left on while alert is off.
            animateCheck.Checked = false;
        }
    }

    private void EmptyHandler(object sender, EventArgs e)
    {
    }

    private void ApplySelectedChoice(object sender, EventArgs e)
    {
        // The combo raises selection events while it is being filled. This guard keeps those
        // events from changing AppConfig.BoothIndex before the form is fully set up.
        if (loaded)
        {
            AppConfig.SaveSettings();
            // Entry 0 of the combo stands for no item and maps to -1. Every other entry is cast to
            // AppConfig.ChoiceItem, and its Index is stored.
            if (choiceCombo.SelectedIndex == 0)
            {
                AppConfig.BoothIndex = -1;
            }
            else
            {
                AppConfig.BoothIndex = ((AppConfig.ChoiceItem)choiceCombo.SelectedItem).Index;
            }

            // AppConfig.SaveSettings() runs before BoothIndex changes. fzi then receives the new value.
            AppConfig.fzi(AppConfig.BoothIndex);
            ti();
            // OptionsEdited is set only after a real selection made once loaded is true, not
            // during the initial fill.
            AppConfig.OptionsEdited = true;
        }
    }

    private void BeuChanged(object sender, EventArgs e)
    {
        AppConfig.beu = ti(animateCheck, 2);
        if (AppConfig.beu)
        {
            // This assignment goes through alertCheck's change event, so BetChanged runs and
            // stores ActivityBSoundEnabled as well if it is attached.
            alertCheck.Checked = true;
        }
    }

    private void BmeChanged(object sender, EventArgs e)
    {
        AppConfig.InvisibleButtons = ti(bmeCheck, 3);
    }

    private void BmfChanged(object sender, EventArgs e)
    {
        AppConfig.bmf = ti(bmfCheck, 2);
    }

    private void BinChanged(object sender, EventArgs e)
    {
        AppConfig.bin = binCheck.Checked;
    }

    private void BhwChanged(object sender, EventArgs e)
    {
        // The bounds passed are 1 and 9999, the widest range used on this form.
        AppConfig.IdleSeconds = AppConfig.ReadClampedInt(bhwBox, 1, 9999);
    }

    private void ArxChanged(object sender, EventArgs e)
    {
        AppConfig.arx = ti(arxCheck, 3);
    }

    private void OpacityTrackScrolled(object sender, EventArgs e)
    {
        // Scroll and ValueChanged both call UpdateOpacityLabel. The stored asp and the label
        // therefore agree whether the value changes by dragging or by code.
        UpdateOpacityLabel();
    }

    private void UpdateOpacityLabel()
    {
        // The track value is divided by 100.0, so 75 gives 0.75 and the label reads "0.75x", while
        // 100 gives "1x". The decimal separator follows the current culture.
        AppConfig.asp = opacityTrack.Value / 100.0d;
        opacityLabel.Text = AppConfig.asp + "x";
    }

    private void OpacityTrackValueChanged(object sender, EventArgs e)
    {
        UpdateOpacityLabel();
    }

    private void MarkDirty(object sender, MouseEventArgs e)
    {
        // Any mouse event this handler is attached to marks the options as edited, even if no
        // value changes.
        AppConfig.OptionsEdited = true;
    }

    private void ValidateOnClick(object sender, EventArgs e)
    {
        // The message is shown only when miscCheck is not yet checked and
        // AppConfig.IsAnyModeActive returns false. In every other case the click does nothing
        // here.
        if (!miscCheck.Checked && !AppConfig.IsAnyModeActive())
        {
            var message = "Please read this carefully and make sure you fully agree with it.\r\n" + "\r\n" + "DOWNGRADE GUARD!\r\n" + "\r\n" + "When enabled, Downgrade Guard will disable existing RightBooth content " + "whenever RightBooth starts and then your configuration is saved if it has a different RightBooth version number stamped inside.\r\n" + "\r\n" + "This disables your existing templates and slideshow when RightBooth is " + "downgraded between major versions to make you aware of what there is to re-enable " + "because each major revision introduces changes to existing configuration items.\r\n" + "\r\n" + "This means that if you open a configuration saved using RightBooth 5, with Downgrade Guard " + "enabled, it will disable orphaned content in the configuration for features that were " + "introduced in RightBooth 6 and vice versa.\r\n" + "\r\n" + "IMPORTANT: It is strongly recommended that you BACK UP your RightBooth.42 file before " + "leaving Downgrade Guard enabled. This is because any changed settings will not be " + "recognized by previous versions of RightBooth.\r\n" + "\r\n" + "To be safe, enable BAcKup Configuration under the General area before making any changes.\r\n" + "\r\n" + "Are you sure you want to enable Downgrade Guard?";
            MessageDialog.Show(message, false, false);
            // The box is set to checked once the message dialog returns.
            miscCheck.Checked = true;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The designer's components are released only on an explicit Dispose, where disposing is
        // true. A finalizer call skips managed objects and goes straight to the base class.
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

}
