using System.Drawing;
using System.IO;
using Xunit;

public class CalibrationTests
{
    [Fact]
    public void CornersAreSavedBesideTheScreenFileAndLoadedBack()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string screen = Path.Combine(folder, "screen1.png");
        try
        {
            Calibration.SetFrameSize(640, 480);
            Calibration.Load(screen);
            Assert.False(Calibration.Enabled);
            Assert.Equal(new[] { new Point(0, 0), new Point(639, 0), new Point(639, 479), new Point(0, 479) }, Calibration.Corners);

            Calibration.Enabled = true;
            Calibration.Corners[2].X = 600;
            Calibration.Corners[2].Y = 450;
            Calibration.Save();
            Calibration.Load(Path.Combine(folder, "screen2.png"));
            Assert.False(Calibration.Enabled);

            Calibration.Load(screen);
            Assert.True(File.Exists(screen + ".cal"));
            Assert.True(Calibration.Enabled);
            Assert.Equal(new Point(600, 450), Calibration.Corners[2]);
            Assert.Equal(new Point(639, 0), Calibration.Corners[1]);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
