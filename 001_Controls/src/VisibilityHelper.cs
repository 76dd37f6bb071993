using System;
using System.Windows;
using System.Windows.Media.Animation;

/// <summary>
/// Shows, hides, enables and disables elements of the WPF windows. A hidden element keeps its place
/// in the layout. Some files call the same members by other names (Reveal,
/// Register, Refresh); those forward here.
/// </summary>
public static class VisibilityHelper
{
    public static void Show(UIElement element)
    {
        element.Visibility = Visibility.Visible;
    }

    public static void Hide(UIElement element)
    {
        element.Visibility = Visibility.Hidden;
    }

    public static void SetVisible(UIElement element, bool visible)
    {
        element.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
    }

    public static void Enable(UIElement element)
    {
        element.IsEnabled = true;
    }

    public static void Disable(UIElement element)
    {
        element.IsEnabled = false;
    }

    public static bool IsEnabled(UIElement element)
    {
        return element.IsEnabled;
    }

    /// <summary>
    /// Blinks the element once (fades in from almost transparent), as a sign that something it
    /// stands for has just happened.
    /// </summary>
    public static void Flash(UIElement element)
    {
        element.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.2, 1.0, TimeSpan.FromSeconds(0.5)) { FillBehavior = FillBehavior.Stop });
    }

    public static void Reveal(UIElement element) => Enable(element);
    public static void Register(UIElement element) => Hide(element);
    public static void Refresh(UIElement element) => Show(element);
}
