/*
 * Asks the user for a .fschema file path in an Open dialog shown over the dialog stack's owner. It
 * returns an empty string when the dialog is not confirmed with OK.
 */
using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.OPS.FireSchema.Generator;

[Component]
public sealed class OpsFireSchemaXmlFileNameProvider : IOpsFireSchemaXmlFileNameProvider
{
    private readonly IDialogStack _dialogStack;

    public OpsFireSchemaXmlFileNameProvider(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _dialogStack = dialogStack;
    }

    public string GetXmlFileName()
    {
        var dialog = new OpenFileDialog() { Filter = "Fire schema data file (*.fschema)|*.fschema" };
        // With CheckFileExists off, the user can type a name that does not exist yet.
        dialog.CheckFileExists = false;
        if (dialog.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
        {
            // Callers must treat an empty string as cancellation.
            return string.Empty;
        }

        return dialog.FileName;
    }
}
