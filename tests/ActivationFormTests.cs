using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ActivationFormTests
{
    private static bool Suppressed(ActivationForm form, Keys key)
    {
        KeyEventArgs args = new KeyEventArgs(key);
        typeof(ActivationForm).GetMethod("OnInputKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, args });
        return args.SuppressKeyPress;
    }

    [Fact]
    public void SerialBoxesTakeDigitsAndEditingKeysOnly()
    {
        using (ActivationForm form = new ActivationForm())
        {
            Assert.False(Suppressed(form, Keys.D7));
            Assert.False(Suppressed(form, Keys.NumPad3));
            Assert.False(Suppressed(form, Keys.Back));
            Assert.True(Suppressed(form, Keys.A));
            Assert.True(Suppressed(form, Keys.OemMinus));
        }
    }
}
