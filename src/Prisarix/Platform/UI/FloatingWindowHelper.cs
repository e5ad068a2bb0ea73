using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Prisarix.Platform.UI;

/// <summary>
/// Helpers of the floating (tool) windows that stay open beside the CAD window.
/// </summary>
public static class FloatingWindowHelper
{
    /// <summary>
    /// Writes the pending edit of the window's focused element to its source (a text box commits only when it
    /// loses focus, which a floating window does not see when the mouse goes back to the drawing): every binding
    /// of that element updates its source.
    /// </summary>
    public static void UpdateBindings(Window window)
    {
        if (window == null)
        {
            return;
        }

        if (!(FocusManager.GetFocusedElement(window) is DependencyObject focused))
        {
            return;
        }

        var expressions = new List<BindingExpressionBase>();
        var entries = focused.GetLocalValueEnumerator();
        while (entries.MoveNext())
        {
            var expression = BindingOperations.GetBindingExpressionBase(focused, entries.Current.Property);
            if (expression != null)
            {
                expressions.Add(expression);
            }
        }

        foreach (var expression in expressions)
        {
            expression.UpdateSource();
        }
    }
}
