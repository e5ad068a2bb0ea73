/*
 * Opens a modal UppForm showing the given properties object, on top of the current dialog stack.
 * The object name is added to the form's own title, so a default title "Properties" with name "D1"
 * becomes "Properties 'D1'".
 */
using System.Windows;
using Prisarix.Common.Guard;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Окно свойств объекта плана на модальном <see cref="UppForm"/>; в заголовок
/// добавляется имя объекта на плане.
/// </summary>
[Component]
public sealed class PlanPropertyWindow : IPlanPropertyWindow
{
    private readonly IDialogStack _dialogs;

    public PlanPropertyWindow(IDialogStack dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(dialogs);
        _dialogs = dialogs;
    }

    public void Show(object properties, string objectName)
    {
        Guard.ThrowIf.Argument.IsNull(properties);
        Guard.ThrowIf.Argument.IsNull(objectName);

        var window = new UppForm();
        // The form's existing text is read first, so the name is appended to its default title
        // rather than replacing it.
        window.Text = $"{window.Text} '{objectName}'";
        window.SelectObject(properties);
        ((Window)window).ShowDialogOnOwner(_dialogs);
    }
}
