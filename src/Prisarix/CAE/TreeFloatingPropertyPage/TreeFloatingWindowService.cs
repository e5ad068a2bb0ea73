/*
 * Opens the floating property page for a set of CAD objects and keeps it open while the CAD side
 * waits for the user. Item classes are discovered once, in the constructor, from loaded types
 * marked with TreeFloatingPpItemAttribute. The menu's show-on-plan action feeds the loop in
 * ShowFloatingPpWindow through the view model's IsAction flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.TreeFloatingPropertyPage
{
    [Component]
    public sealed class TreeFloatingWindowService : ITreeFloatingWindowService
    {
        private readonly TreeFloatingPpItemConstructor _treeFloatingPpItemConstructor;
        private readonly IEngProjectService _engProjectService;
        private readonly IAcadHighlightManager _acadHighlightManager;


        /// <inheritdoc />
        public TreeFloatingWindowService(IEngProjectService engProjectService, IAcadHighlightManager acadHighlightManager)
        {
            Guard.ThrowIf.Argument.IsNull(engProjectService);
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager);
            _engProjectService = engProjectService;
            _acadHighlightManager = acadHighlightManager;
            var itemTypes = AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(TreeFloatingPpItemAttribute));
            _treeFloatingPpItemConstructor = new TreeFloatingPpItemConstructor(itemTypes);
        }

        public void ShowFloatingPpWindow(IAcadNet net, IEnumerable<IAcadObject> objects, string windowTitle)
        {
            // Objects whose item type has no usable constructor give null and are dropped. An
            // unregistered object type makes CreateItem throw.
            var items = objects.Select(obj => _treeFloatingPpItemConstructor.CreateItem(obj))
                .Where(item => item != null)
                .ToList();
            // With no items left, no window is created.
            if (!items.Any())
            {
                return;
            }

            var viewModel = new TreeFloatingPropertyPageViewModel(items, net);
            var treeFloatingPropertyPage = new TreeFloatingPropertyPage(viewModel, windowTitle);
            // The CAD main window becomes the owner, so the page stays tied to it.
            new WindowInteropHelper(treeFloatingPropertyPage).Owner = _engProjectService.GetCadWindowHandle();
            treeFloatingPropertyPage.Show();
            // Each time the wait ends, a pending action set by the menu is run and the flag is
            // cleared, and waiting starts again. Clearing it stops the next pass from rerunning
            // the same action. A wait that ends with the flag false leaves the loop and closes the
            // page.
            while (true)
            {
                _acadHighlightManager.WaitUserResponce(CadToolwareLocalizationDictionary.PleaseSelectObjectFromTree.GetLocalizedString());
                if (!viewModel.IsAction)
                    break;
                viewModel.ProcessAction();
                viewModel.IsAction = false;
            }

            treeFloatingPropertyPage.Close();
        }
    }
}
