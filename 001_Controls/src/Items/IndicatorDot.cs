using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// One of the round marks down the side of the gallery preview (MainWindow2), drawn on the
/// preview canvas it is made for.
/// </summary>
public sealed class IndicatorDot
{
    private readonly Ellipse dot = new Ellipse();
    public int Index;

    public IndicatorDot(Canvas host, int index)
    {
        Index = index;
        host.Children.Add(dot);
    }

    public void SetBounds(double x, double y, double width, double height)
    {
        Canvas.SetLeft(dot, x);
        Canvas.SetTop(dot, y);
        dot.Width = width;
        dot.Height = height;
    }

    public void SetColor(Color color) => dot.Fill = new SolidColorBrush(color);
}
