/*
 * Builds a clickable tile from a Canvas whose children stack, bottom to top, a rounded Frame, the
 * HitButton, the Caption label and the Icon. The label and icon ignore hit tests, so presses land
 * on the button. SetImage and ClearImage swap which of Icon and Caption shows by changing opacity
 * rather than removing either. SetWidth and SetHeight push one size to every layer, with the icon
 * inset 3 px per side. Font setters act on Caption, and SetFontSize reads DisplayMode, so the mode
 * must be set before calling it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

public sealed class ImageTile
{
	public Canvas Surface = new Canvas();

	public Rectangle Frame = new Rectangle();

	public System.Windows.Controls.Image Icon = new System.Windows.Controls.Image();

	public Label Caption = new Label();

	public Button HitButton = new Button();

	public string PrimaryText;

	public string SecondaryText;

	public string TertiaryText;

	public bool IsEnabled;

	public int DisplayMode;

	public string ImagePath = string.Empty;

	private double width;

	private double height;

	public ImageTile()
	{
		Caption.FontSize = 18.0;
		Caption.FontWeight = FontWeights.Bold;
		Caption.Background = new SolidColorBrush(Colors.Transparent);
		// Caption is added above HitButton, so without this the label would take the presses meant
		// for the button.
		Caption.IsHitTestVisible = false;
		Caption.HorizontalContentAlignment = HorizontalAlignment.Center;
		Caption.VerticalContentAlignment = VerticalAlignment.Center;
		Frame.Fill = new SolidColorBrush(Colors.LightGray);
		Frame.RadiusX = 5.0;
		Frame.RadiusY = 5.0;
		Surface.Children.Add(Frame);
		Surface.Children.Add(HitButton);
		if (AppConfig.InvisibleButtons)
		{
			// With AppConfig.InvisibleButtons set the button is invisible but still takes clicks, so the Frame
			// fill shows as the tile face.
			HitButton.Opacity = 0.0;
		}
		Surface.Children.Add(Caption);
		Surface.Children.Add(Icon);
		// The 3,3 offset pairs with the 6 subtracted in SetWidth and SetHeight to leave a 3 px
		// margin on each side.
		DrawingHelpers.SetCanvasPosition(Icon, 3.0, 3.0);
		Icon.IsHitTestVisible = false;
		Icon.Opacity = 0.0;
		// Press mode raises Click on mouse down rather than on release.
		HitButton.ClickMode = ClickMode.Press;
	}

	/// <summary>
	/// Clears only the plain fields; caption, image, fonts and sizes keep their current values.
	/// </summary>
	public void Reset()
	{
		PrimaryText = string.Empty;
		SecondaryText = string.Empty;
		TertiaryText = string.Empty;
		IsEnabled = true;
		DisplayMode = 0;
	}

	public void SetImage(string path)
	{
		ImagePath = path;
		Icon.Source = DrawingHelpers.LoadImage(path);
		Icon.Opacity = 1.0;
		// Caption.Content is kept, so ClearImage brings the old text back.
		Caption.Opacity = 0.0;
	}

	public void ClearImage()
	{
		Icon.Source = null;
		Icon.Opacity = 0.0;
		Caption.Opacity = 1.0;
	}

	public string GetFontFamily()
	{
		return Caption.FontFamily.ToString();
	}

	public void SetFontFamily(string fontFamily)
	{
		Caption.FontFamily = new FontFamily(fontFamily);
	}

	public bool IsBold()
	{
		return Caption.FontWeight == FontWeights.Bold;
	}

	public void SetBold(bool bold)
	{
		if (bold)
		{
			Caption.FontWeight = FontWeights.Bold;
		}
		else
		{
			Caption.FontWeight = FontWeights.Normal;
		}
	}

	public bool IsItalic()
	{
		return Caption.FontStyle == FontStyles.Italic;
	}

	public void SetItalic(bool italic)
	{
		if (italic)
		{
			Caption.FontStyle = FontStyles.Italic;
		}
		else
		{
			Caption.FontStyle = FontStyles.Normal;
		}
	}

	public double GetFontSize()
	{
		return Caption.FontSize;
	}

	/// <summary>
	/// GetFontSize returns the adjusted size, so passing it back here adds the offset again: in
	/// mode 1, 18 gives 30, then 42.
	/// </summary>
	public void SetFontSize(double size)
	{
		if (AppConfig.InvisibleButtons)
		{
			if (DisplayMode == 1)
			{
				// Under AppConfig.InvisibleButtons, mode 1 adds 12 and mode 3 adds 4, so 18 gives 30 or 22;
				// other modes use the size as given.
				Caption.FontSize = size + 12.0;
			}
			else if (DisplayMode == 3)
			{
				Caption.FontSize = size + 4.0;
			}
			else
			{
				Caption.FontSize = size;
			}
		}
		else
		{
			Caption.FontSize = size;
		}
	}

	public void SetForeground(Brush brush)
	{
		Caption.Foreground = brush;
	}

	public Brush GetBackground()
	{
		return HitButton.Background;
	}

	public void SetBackground(Brush brush)
	{
		Frame.Fill = brush;
		HitButton.Background = brush;
	}

	public Brush GetHitBackground()
	{
		return HitButton.Background;
	}

	public void SetFillBrush(Brush brush)
	{
		if (AppConfig.InvisibleButtons)
		{
			Frame.Fill = brush;
		}
		else
		{
			Frame.Fill = brush;
		}
		HitButton.Background = brush;
	}

	public double GetWidth()
	{
		return width;
	}

	/// <summary>
	/// Width 100 makes Frame, HitButton, Caption and Surface 100 wide and Icon 94, spanning x 3 to
	/// 97.
	/// </summary>
	public void SetWidth(double value)
	{
		width = value;
		Frame.Width = width;
		HitButton.Width = width;
		Caption.Width = width;
		Surface.Width = width;
		Icon.Width = width - 6.0;
	}

	public double GetHeight()
	{
		return height;
	}

	public void SetHeight(double value)
	{
		height = value;
		Frame.Height = height;
		HitButton.Height = height;
		Caption.Height = height;
		Surface.Height = height;
		Icon.Height = height - 6.0;
	}

	public string GetCaption()
	{
		// Caption.Content starts null, so this throws until SetCaption has run.
		return Caption.Content.ToString();
	}

	public void SetCaption(string text)
	{
		Caption.Content = text;
	}

	public string GetTag()
	{
		// HitButton.Tag also starts null, so SetTag must run first.
		return HitButton.Tag.ToString();
	}

	public void SetTag(string tag)
	{
		HitButton.Tag = tag;
	}

	public void SetDisplayMode(int mode)
	{
	}
}
