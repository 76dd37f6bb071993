// Stand-in for Xceed.Wpf.Toolkit's DecimalUpDown (the toolkit is not served by any package registry
// here). Written from the project's calls (MainWindow.cs, .5, .7, .Pages): a small working WPF number box
// with up and down buttons. Text and Value follow each other, Value stays at or below Maximum, and each
// change of Value raises ValueChanged with the old and new value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class DecimalUpDown : ContentControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(decimal?), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(decimal?), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(DecimalUpDown));

        private readonly TextBox box = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        public DecimalUpDown()
        {
            RepeatButton up = new RepeatButton { Content = "\u25B2", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            RepeatButton down = new RepeatButton { Content = "\u25BC", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            up.Click += (s, e) => Value = (Value ?? 0) + 1;
            down.Click += (s, e) => Value = (Value ?? 0) - 1;
            box.LostFocus += (s, e) => Text = box.Text;
            box.KeyDown += (s, e) => { if (e.Key == Key.Enter) Text = box.Text; };
            Grid buttons = new Grid();
            buttons.RowDefinitions.Add(new RowDefinition());
            buttons.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(down, 1);
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Right);
            panel.Children.Add(buttons);
            panel.Children.Add(box);
            Content = panel;
        }

        public decimal? Value
        {
            get => (decimal?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public decimal? Maximum
        {
            get => (decimal?)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            decimal? max = ((DecimalUpDown)d).Maximum;
            return value is decimal v && max.HasValue && v > max.Value ? max.Value : value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DecimalUpDown u = (DecimalUpDown)d;
            u.Text = ((decimal?)e.NewValue)?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            u.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        /// <summary>A number typed or set as text becomes the Value; other text is put back to the Value.</summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DecimalUpDown u = (DecimalUpDown)d;
            string text = (string)e.NewValue ?? string.Empty;
            if (text.Trim().Length == 0)
                u.Value = null;
            else if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal v))
                u.Value = v;
            u.box.Text = u.Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
        }
    }
}
