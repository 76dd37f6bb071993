using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// A block of text inside a text item's canvas. It wraps at its width and is placed by
/// RefreshLayout in a 3 x 3 grid of the item (Alignment 0 top left, 4 centre, 8 bottom right),
/// inside the border offset and padding.
/// </summary>
public class TextArea : TextBlock
{
    public int Alignment = 4;
    public double BorderOffset;
    public double InnerPadding;

    /// <summary>
    /// The height of the item the text is placed in.
    /// </summary>
    public double ReferenceHeight;
    public TextArea() => TextWrapping = TextWrapping.Wrap;

    public void RefreshLayout()
    {
        int column = Alignment % 3;
        TextAlignment = column == 0 ? TextAlignment.Left : column == 1 ? TextAlignment.Center : TextAlignment.Right;
        double width = double.IsNaN(Width) ? double.PositiveInfinity : Width;
        Measure(new Size(width, double.PositiveInfinity));
        double inset = BorderOffset + InnerPadding;
        double room = ReferenceHeight - inset * 2.0 - DesiredSize.Height;
        Canvas.SetLeft(this, inset + Margin.Left);
        Canvas.SetTop(this, inset + Math.Max(0.0, room) * (Alignment / 3) / 2.0);
    }
}
