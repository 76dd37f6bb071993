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

    [Fact]
    public void TheScreenIsDrawnIntoTheCornersOverTheFrame()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string screen = Path.Combine(folder, "screen.png");
        try
        {
            using (var picture = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(picture)) g.Clear(Color.Red);
                picture.Save(screen);
            }
            Calibration.SetFrameSize(640, 480);
            Calibration.Load(screen);
            Calibration.Corners[0] = new Point(100, 100);
            Calibration.Corners[1] = new Point(299, 100);
            Calibration.Corners[2] = new Point(299, 199);
            Calibration.Corners[3] = new Point(100, 199);
            Calibration.Prepare();
            using (var frame = new Bitmap(640, 480))
            {
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(Color.White);
                    Calibration.DrawFrame(System.IntPtr.Zero, 640, 480, g);
                }
                Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(200, 150).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), frame.GetPixel(50, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), frame.GetPixel(350, 150).ToArgb());
            }
        }
        finally
        {
            Calibration.Load(Path.Combine(folder, "none.png"));
            Directory.Delete(folder, true);
        }
    }
}
