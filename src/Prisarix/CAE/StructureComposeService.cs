/*
 * Opens the editor for an object's structure. Objects that are not ICustomPropetyPage get a
 * StructureComposeWindow, reopened while it asks to be shown again. Objects that are
 * ICustomPropetyPage control the process through before/after hooks. They can show their own page
 * or have the window repeated while DoAction returns true. Every dialog is shown through the
 * injected IDialogStack.
 */
using System;
using System.Windows.Interop;
using Prisarix.Acad;
using Prisarix.Acad.StructureCompose;
using Prisarix.CAE.GUI.StructureCompose;
using Prisarix.CAE.Model;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    [Component]
    public sealed class StructureComposeService : IStructureComposeService
    {
        readonly IDialogStack _dialogStack;

        public StructureComposeService(IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _dialogStack = dialogStack;
        }

        public void ShowStructureComposer(IAcadObject rootObject, Predicate<IItem> filter)
        {
            Guard.ThrowIf.Argument.IsNull(rootObject, nameof(rootObject));
            var customPage = rootObject as ICustomPropetyPage;
            if (customPage == null)
            {
                bool showAgain = true;
                var structureComposeViewModel =
                    new StructureComposeViewModel(rootObject,
                        filter == null ? null : (Predicate<IItem>) (i => !filter(i)));

                // A new window is built on each pass but shares one view model, so state kept in
                // the view model carries over between showings.
                while (showAgain)
                {
                    var structureComposeWindow =
                        new StructureComposeWindow(structureComposeViewModel);
                    structureComposeWindow.ShowDialogOnOwner(_dialogStack);

                    structureComposeWindow.OnAfterCloseAction?.Invoke(structureComposeWindow);

                    // The window is reopened only when it sets ShowAgain and also has an
                    // after-close action.
                    showAgain = structureComposeWindow != null && structureComposeWindow.ShowAgain &&
                                structureComposeWindow.OnAfterCloseAction != null;
                }
            }
            else
            {
                customPage.BeforShowPropPage();
                if (customPage.IsOwnPropertyPage())
                {
                    customPage.ShowProprtyPage();
                }
                else
                {
                    var structureComposeWindow = new StructureComposeWindow(new StructureComposeViewModel(rootObject, filter));
                    // Here a single window instance is shown repeatedly, unlike the loop above.
                    do
                    {
                        structureComposeWindow.ShowDialogOnOwner(_dialogStack);
                    } while (customPage.DoAction());
                }

                // Called after either the own page or the window loop, so the hooks always come in
                // pairs.
                customPage.AfterShowPropPage();
            }
        }
    }
}
