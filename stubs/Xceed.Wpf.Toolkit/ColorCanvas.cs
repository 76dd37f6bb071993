// Stand-in for Xceed.Wpf.Toolkit's ColorCanvas (the toolkit is not served by any package registry here).
// Written from the project's calls (ColorPickerPanel.xaml and .cs): a small working WPF colour field.
// Across it run the hues; down it a hue goes from white through full colour to black. A click or drag
// sets SelectedColor, which raises SelectedColorChanged.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class ColorCanvas : ContentControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedColorChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorCanvas));

        private static readonly Color[] Hues = { Colors.Red, Colors.Yellow, Colors.Lime, Colors.Cyan, Colors.Blue, Colors.Magenta, Colors.Red };
        private readonly Grid field = new Grid { Background = Brushes.Transparent };

        public ColorCanvas()
        {
            LinearGradientBrush hue = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(1, 0) };
            for (int i = 0; i < Hues.Length; i++)
                hue.GradientStops.Add(new GradientStop(Hues[i], i / (double)(Hues.Length - 1)));
            LinearGradientBrush shade = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(0, 1) };
            shade.GradientStops.Add(new GradientStop(Colors.White, 0));
            shade.GradientStops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 0.5));
            shade.GradientStops.Add(new GradientStop(Color.FromArgb(0, 0, 0, 0), 0.5));
            shade.GradientStops.Add(new GradientStop(Colors.Black, 1));
            field.Children.Add(new Rectangle { Fill = hue });
            field.Children.Add(new Rectangle { Fill = shade });
            field.MouseLeftButtonDown += (s, e) => { field.CaptureMouse(); Pick(e.GetPosition(field)); };
            field.MouseMove += (s, e) => { if (field.IsMouseCaptured) Pick(e.GetPosition(field)); };
            field.MouseLeftButtonUp += (s, e) => field.ReleaseMouseCapture();
            Content = field;
        }

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add => AddHandler(SelectedColorChangedEvent, value);
            remove => RemoveHandler(SelectedColorChangedEvent, value);
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorCanvas canvas = (ColorCanvas)d;
            canvas.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue, SelectedColorChangedEvent));
        }

        /// <summary>The colour drawn at a point of the field.</summary>
        private void Pick(Point p)
        {
            double x = Math.Max(0, Math.Min(1, p.X / Math.Max(1, field.ActualWidth)));
            double y = Math.Max(0, Math.Min(1, p.Y / Math.Max(1, field.ActualHeight)));
            double h = x * (Hues.Length - 1);
            int i = Math.Min((int)h, Hues.Length - 2);
            Color c = Mix(Hues[i], Hues[i + 1], h - i);
            c = y < 0.5 ? Mix(Colors.White, c, y * 2) : Mix(c, Colors.Black, y * 2 - 1);
            SelectedColor = c;
        }

        private static Color Mix(Color a, Color b, double t)
        {
            return Color.FromRgb((byte)Math.Round(a.R + (b.R - a.R) * t), (byte)Math.Round(a.G + (b.G - a.G) * t), (byte)Math.Round(a.B + (b.B - a.B) * t));
        }
    }
}
