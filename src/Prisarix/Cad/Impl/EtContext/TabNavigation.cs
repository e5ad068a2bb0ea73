using System.Windows;
using System.Windows.Input;

namespace Prisarix.Cad.Impl.EtContext;

/// <summary>
/// Keyboard order of the controls of a dialog shown over the CAD window. A dialog opened from a
/// command does not get the keyboard from the CAD window by itself, so the control with the
/// explicit tab index 0 takes the keyboard focus as soon as it is loaded, and the user can type
/// at once.
/// </summary>
public static class TabNavigation
{
    /// <summary>
    /// The control's place in the tab order; 0 also makes it the control focused on load.
    /// </summary>
    public static readonly DependencyProperty ExplicitTabIndexProperty = DependencyProperty.RegisterAttached(
        "ExplicitTabIndex",
        typeof(int),
        typeof(TabNavigation),
        new PropertyMetadata(-1, OnExplicitTabIndexChanged));

    public static int GetExplicitTabIndex(DependencyObject element)
    {
        return (int)element.GetValue(ExplicitTabIndexProperty);
    }

    public static void SetExplicitTabIndex(DependencyObject element, int value)
    {
        element.SetValue(ExplicitTabIndexProperty, value);
    }

    private static void OnExplicitTabIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var index = (int)e.NewValue;
        if (index < 0)
        {
            return;
        }

        KeyboardNavigation.SetTabIndex(d, index);

        if (index == 0 && d is FrameworkElement element)
        {
            element.Loaded -= FocusOnLoaded;
            element.Loaded += FocusOnLoaded;
        }
    }

    private static void FocusOnLoaded(object sender, RoutedEventArgs e)
    {
        var element = (FrameworkElement)sender;
        element.Loaded -= FocusOnLoaded;

        // The index may have changed since the handler was attached.
        if (GetExplicitTabIndex(element) == 0)
        {
            element.Focus();
            Keyboard.Focus(element);
        }
    }
}
