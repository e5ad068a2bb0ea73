/*
 * Opens the dialog for creating a new plan. Each call to Do takes a fresh view model from the
 * injected factory and shows AddNewPlanForm modally through the dialog stack; the dialog result is
 * not read.
 */
using Prisarix.Guard;
using Prisarix.Platform.FormExtension;
using System;
using System.Windows;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.View;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.ViewModel;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan;

public sealed class AddNewPlanCommand : CaeProjectCommand
{
    private readonly IDialogStack _dialogStack;
    private readonly Func<AddNewPlanViewModel> _viewModelCreator;

    public AddNewPlanCommand(
        ICaeApplication caeApplication,
        IDialogStack dialogStack,
        Func<AddNewPlanViewModel> viewModelCreator
    ) :
        base(caeApplication)
    {
        // Both dependencies are checked here, so Do can use them without null checks.
        ThrowIf.Argument.IsNull(viewModelCreator);
        ThrowIf.Argument.IsNull(dialogStack);
        _dialogStack = dialogStack;
        _viewModelCreator = viewModelCreator;
    }

    public override void Do()
    {
        var window = new AddNewPlanForm(_viewModelCreator.Invoke());
        window.ShowDialogOnOwner(_dialogStack);
    }
}
