using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The choose-event dialog is captioned by the program's translator from its controls' tags; with
// no language file read, a caption is its text id.
public class SelectionFormTests
{
    [Fact]
    public void ButtonsHelpAndTitleTakeTheirCaptions()
    {
        using (SelectionForm form = new SelectionForm())
        {
            Assert.Equal("177", Field(form, "buttonOk").Text);
            Assert.Equal("19", Field(form, "buttonCancel").Text);
            Assert.Equal("117", Field(form, "buttonExport").Text);
            Assert.Equal("35", Field(form, "textHelp").Text);
            Assert.Equal("7", form.Text);
        }
    }

    private static Control Field(Form form, string name)
    {
        return (Control)typeof(SelectionForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }
}
