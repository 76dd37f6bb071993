using System.Windows.Forms;

/// <summary>
/// The program's message box, called from Windows Forms and WPF code alike. Show(text) asks a yes/no
/// question and returns true for Yes; Show(text, false, false) only tells and returns true.
/// </summary>
public static class MessageDialog
{
    /// <summary>
    /// True when the last dialog was answered No or closed without an answer.
    /// </summary>
    public static bool Cancelled;

    /// <summary>
    /// yesNo picks Yes/No buttons over a single OK; question picks the question icon over the
    /// information icon. With no owner given, the active window owns the box, so it stays in front of
    /// the kiosk window.
    /// </summary>
    public static bool Show(string text, bool yesNo = true, bool question = true)
    {
        DialogResult result = MessageBox.Show(text, Application.ProductName,
            yesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
            question ? MessageBoxIcon.Question : MessageBoxIcon.Information);
        Cancelled = result != DialogResult.Yes && result != DialogResult.OK;
        return !Cancelled;
    }

    public static bool Confirm(string text, bool yesNo = true, bool question = true) => Show(text, yesNo, question);
    public static bool Display(string text, bool yesNo = true, bool question = true) => Show(text, yesNo, question);
    public static bool ShowMessage(string text, bool yesNo = true, bool question = true) => Show(text, yesNo, question);
}
