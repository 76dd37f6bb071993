using System.Reflection;
using Xunit;

// The PrintJob constructor also reads AppConfig, which cannot load under Mono; the printer that it
// compares with "no printer" comes from DefaultPrinter.
public class PrintJobTests
{
    [Fact]
    public void WithNoPrinterChosenThePrintFindsNoPrinter()
    {
        string printer = (string)typeof(PrintJob).GetMethod("DefaultPrinter", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Assert.Equal(string.Empty, printer);
    }
}
