using System.Windows.Media;

/// <summary>
/// A scalable mark on the page (CheckBoxItem in the editor's files); MainWindow gives it the
/// same numbered state as the picture slots.
/// </summary>
public class ScaleItem : BaseItem
{
    public ScaleItem() => CardType = ElementKind.CheckBox;
}

/// <summary>
/// The fixed-size drawing item of a page: while one is on the page, presses on the live camera
/// picture draw (InkOverlay.Recording) with the pen of the palette it shows, which makes itself
/// InkOverlay.Host.
/// </summary>
public class SliderItem : BaseItem
{
    private readonly App.Controls.ColorPaletteControl palette = new App.Controls.ColorPaletteControl();

    public SliderItem()
    {
        CardType = ElementKind.Slider;
        SetContent(palette);
    }

    // Like the keyboard, the item keeps the palette's own size whatever size it is given.
    public override void SetWidth(double width) => base.SetWidth(palette.Width);
    public override void SetHeight(double height) => base.SetHeight(palette.Height);
}

/// <summary>
/// A grid of texts to pick from (ConnectorItem in the editor's files; the keyboard pane of the
/// message screen): ContentPanel draws each entry as its text.
/// </summary>
public class TextBlock2 : ContentPanel
{
    public TextBlock2()
    {
        CardType = ElementKind.Connector;
        SetForegroundColor(Colors.White);
    }
}
