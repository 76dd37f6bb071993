using System.Drawing;
using Xunit;

public class ImageFiltersTests
{
    [Fact]
    public void ModeFilter_TakesTheCommonestColourOfEachWindowAndLeavesTheBorderEmpty()
    {
        using (Bitmap photo = new Bitmap(5, 5))
        {
            for (int y = 0; y < 5; y++)
                for (int x = 0; x < 5; x++)
                    photo.SetPixel(x, y, Color.FromArgb(255, 200, 40, 40));
            photo.SetPixel(2, 2, Color.White); // a speck of noise

            using (Bitmap result = photo.ModeFilter(10, 3))
            {
                Assert.Equal(Color.FromArgb(255, 200, 40, 40).ToArgb(), result.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.FromArgb(255, 200, 40, 40).ToArgb(), result.GetPixel(1, 3).ToArgb());
                Assert.Equal(0, result.GetPixel(0, 0).ToArgb());
                Assert.Equal(0, result.GetPixel(4, 2).ToArgb());
            }
        }
    }
}
