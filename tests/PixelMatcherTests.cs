using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using Xunit;

public class PixelMatcherTests
{
    // 10 x 10 pixels of 4 bytes: rows have no padding, as HasDifferingPixels expects.
    private static bool Differs(int farPixels, int blueOfTheRest)
    {
        using (Bitmap reference = new Bitmap(10, 10, PixelFormat.Format32bppArgb))
        using (Bitmap frame = new Bitmap(10, 10, PixelFormat.Format32bppArgb))
        {
            for (int i = 0; i < 100; i++)
            {
                reference.SetPixel(i % 10, i / 10, Color.Black);
                frame.SetPixel(i % 10, i / 10, i < farPixels ? Color.White : Color.FromArgb(0, 0, blueOfTheRest));
            }
            Rectangle all = new Rectangle(0, 0, 10, 10);
            BitmapData referenceData = reference.LockBits(all, ImageLockMode.ReadWrite, reference.PixelFormat);
            BitmapData frameData = frame.LockBits(all, ImageLockMode.ReadWrite, frame.PixelFormat);
            // LoadReference would set this through AppConfig.LoadImage, which needs WPF.
            typeof(PixelMatcher).GetField("referenceData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, referenceData);
            PixelMatcher.BytesPerPixel = 4;
            PixelMatcher.ColorThresholdSquared = 30 * 30;
            try
            {
                return PixelMatcher.HasDifferingPixels(frameData.Scan0, 10, 10);
            }
            finally
            {
                frame.UnlockBits(frameData);
                reference.UnlockBits(referenceData);
            }
        }
    }

    [Fact]
    public void HasDifferingPixels_SeesSomeoneWhenMoreThanAFifthOfThePixelsDiffer()
    {
        Assert.True(Differs(21, 0));
        Assert.False(Differs(0, 0));
    }

    [Fact]
    public void HasDifferingPixels_CountsNeitherAFifthNorADifferenceAtTheThreshold()
    {
        // 20 of 100 pixels is not more than a fifth; the other 80 differ by exactly the threshold.
        Assert.False(Differs(20, 30));
        Assert.True(Differs(20, 31));
    }
}
