/*
 * Shows a modal form that lists the injected selection items under one shared root, then runs the
 * selection on the item the user picked.
 */
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Prisarix.CAE.Module.SelectionPropPageService;

[Component]
public sealed class CaeSelectionPropPageService : ICaeSelectionPropPageService
{
    private readonly IDialogStack _dialogStack;
    private CaeSelectionRootItem RootItem { get; }

    public CaeSelectionPropPageService(IDialogStack dialogStack, IReadOnlyList<ICaeSelectionForSelectionPropPageService> selections)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _dialogStack = dialogStack;
        RootItem = new CaeSelectionRootItem();
        // Each injected selection must also implement IItem. Otherwise the cast throws here, when
        // the service is built.
        foreach (ICaeSelectionForSelectionPropPageService selectionItem in selections)
        {
            // The root is built once in the constructor and reused by every wizard call.
            RootItem.Children.Add((IItem)selectionItem);
        }
    }

    public bool ShowHiddenObjects => false;

    #region ICaeSelectionPropPageService

    public void ShowWizard()
    {
        using CaeSelectionServiceForm caeSelectionServiceForm = new CaeSelectionServiceForm();
        caeSelectionServiceForm.SetRoot(RootItem);
        caeSelectionServiceForm.ShowDialogOnOwner(_dialogStack);
        CaeSelectionItem selectedItem = caeSelectionServiceForm.SelectedItem;
        if (selectedItem is null)
        {
            // A null selected item means the user chose nothing, so no selection runs.
            return;
        }

        selectedItem.Select();
    }

    #endregion
}
