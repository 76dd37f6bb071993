using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class DownloadFormTests
{
    [Fact]
    public void DownloadsTheFileAndClosesItself()
    {
        string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
        File.WriteAllBytes(source, new byte[] { 1, 2, 3, 4, 5 });
        DownloadForm form = new DownloadForm("pack", new Uri(source).AbsoluteUri, Guid.NewGuid().ToString("N") + ".zip", true, false, false, false);
        try
        {
            form.Show();
            Stopwatch watch = Stopwatch.StartNew();
            while (!form.IsDisposed && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(form.IsDisposed);
            Assert.True(form.Succeeded);
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(form.ArchivePath));
        }
        finally
        {
            File.Delete(source);
            File.Delete(form.ArchivePath);
        }
    }
}
