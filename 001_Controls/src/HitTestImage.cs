/*
 * Makes a WPF Image ignore hit tests on transparent pixels, so clicks pass through to whatever
 * lies behind it. LoadImage or CacheBitmapSize stores the bitmap and its pixel size in fields.
 * HitTestCore scales each hit point from view units to pixel units and asks IsOpaquePixel to read
 * that one pixel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

public sealed class HitTestImage : Image
{
	public BitmapSource bitmap;

	private int pixelWidth;

	private int pixelHeight;

	public bool HitTestEnabled = true;

	public HitTestImage()
	{
	}

	public void ClearSource()
	{
		Source = null;
	}

	public int GetPixelWidth()
	{
		if (Source == null)
		{
			return 0;
		}
		return pixelWidth;
	}

	public int GetPixelHeight()
	{
		if (Source == null)
		{
			return 0;
		}
		return pixelHeight;
	}

	/// <summary>
	/// A thumbnail panel calls this after drawing a new bitmap into Source.
	/// </summary>
	public void CacheBitmapSize()
	{
		// The explicit cast throws InvalidCastException if Source is not a BitmapSource.
		bitmap = (BitmapSource)Source;
		pixelWidth = bitmap.PixelWidth;
		pixelHeight = bitmap.PixelHeight;
	}

	public bool LoadImage(string file, int fileType)
	{
		ClearSource();
		Source = DrawingHelpers.GetCachedThumbnail(file, fileType);
		if (Source == null)
		{
			return false;
		}
		CacheBitmapSize();
		return true;
	}

	private bool IsOpaquePixel(int x, int y)
	{
		if (bitmap == null)
		{
			return true;
		}
		if (!HitTestEnabled)
		{
			return true;
		}
		// Out-of-range points snap to the nearest edge pixel. For example, on a 100-wide bitmap, x
		// = -3 reads column 0 and x = 120 reads column 99.
		if (x < 0)
		{
			x = 0;
		}
		if (y < 0)
		{
			y = 0;
		}
		if (x >= pixelWidth)
		{
			x = pixelWidth - 1;
		}
		if (y >= pixelHeight)
		{
			y = pixelHeight - 1;
		}
		byte[] array;
		switch (bitmap.Format.BitsPerPixel)
		{
		// The stride of 4 covers one 32-bit pixel; byte 3 is read as alpha, and zero means
		// transparent.
		case 32:
			array = new byte[4];
			bitmap.CopyPixels(new Int32Rect(x, y, 1, 1), array, 4, 0);
			if (array[3] == 0)
			{
				return false;
			}
			return true;
		// Formats without an alpha channel always count as opaque.
		case 24:
			return true;
		case 16:
			return true;
		case 8:
			if (bitmap.Palette == null)
			{
				return true;
			}
			array = new byte[1];
			bitmap.CopyPixels(new Int32Rect(x, y, 1, 1), array, 1, 0);
			// The palette entry for the pixel's index is compared by its string form.
			if (bitmap.Palette.Colors[array[0]].ToString() == StringTable.Get(-2080741013))
			{
				return false;
			}
			return true;
		default:
			return true;
		}
	}

	public bool IsOpaqueAt(System.Windows.Point point)
	{
		if (Source == null)
		{
			return false;
		}
		int num = (int)point.X;
		return IsOpaquePixel(num, (int)point.Y);
	}

	public bool IsOpaqueAtView(System.Windows.Point point)
	{
		if (Source == null)
		{
			return false;
		}
		// For example, with ActualWidth 200 and pixelWidth 100, a hit at X = 50 samples column 25.
		int x = (int)(point.X / base.ActualWidth * (double)pixelWidth);
		return IsOpaquePixel(x, (int)(point.Y / base.ActualHeight * (double)pixelHeight));
	}

	protected override HitTestResult HitTestCore(PointHitTestParameters pointHitTestParameters)
	{
		if (IsOpaqueAtView(pointHitTestParameters.HitPoint))
		{
			return new PointHitTestResult(this, pointHitTestParameters.HitPoint);
		}
		// A null result lets the hit fall through to elements behind this image.
		return null;
	}
}
