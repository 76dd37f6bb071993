using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class CountdownFormTests
{
    [Fact]
    public void ClosesItselfWhenTheCountReachesZero()
    {
        CountdownForm form = new CountdownForm();
        // Two seconds instead of five keep the test short; the rule is the same.
        typeof(CountdownForm).GetField("secondsLeft", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 2);
        form.Show();
        Stopwatch watch = Stopwatch.StartNew();
        while (!form.IsDisposed && watch.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Assert.True(form.IsDisposed);
        Assert.InRange(watch.ElapsedMilliseconds, 1500, 9000);
    }
}
