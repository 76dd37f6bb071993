using System.Windows.Media;

/// <summary>
/// A scalable mark on the page (CheckBoxItem in the editor's files); MainWindow gives it the
/// same numbered state as the picture slots.
/// </summary>
public class ScaleItem : BaseItem
{
    public ScaleItem() => CardType = ElementKind.CheckBox;
    public void bqu(int value) => SetMode(value);
}

/// <summary>
/// The fixed-size drawing item of a page: while one is on the page, presses on the live camera
/// picture draw (InkOverlay.Recording).
/// </summary>
public class SliderItem : BaseItem
{
    public SliderItem() => CardType = ElementKind.Slider;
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
