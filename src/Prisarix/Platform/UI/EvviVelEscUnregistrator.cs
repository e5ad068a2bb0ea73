using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Prisarix.Platform.UI;

/// <summary>
/// Takes the Esc key back from the host for a window shown inside the CAD program: the host keeps Esc for its own
/// command cancelling, so a window's cancel button would never see it.
/// </summary>
public static class EvviVelEscUnregistrator
{
    /// <summary>Esc pressed in the button's window presses the button.</summary>
    /// <param name="cancelButton">The window's close or cancel button.</param>
    public static void UnregisterEscInEvviVel(this UIElement cancelButton)
    {
        Guard.ThrowIf.Argument.IsNull(cancelButton, nameof(cancelButton));

        // The window is known only once the button is in its visual tree.
        if (cancelButton is FrameworkElement element && !element.IsLoaded)
        {
            element.Loaded += (_, _) => Attach(cancelButton);
            return;
        }

        Attach(cancelButton);
    }

    private static void Attach(UIElement cancelButton)
    {
        Window window = Window.GetWindow(cancelButton);
        if (window is null)
        {
            return;
        }

        window.PreviewKeyDown += (_, e) =>
        {
            if (e.Key == Key.Escape && cancelButton.IsEnabled)
            {
                e.Handled = true;
                cancelButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, cancelButton));
            }
        };
    }
}
