/*
 * Supplies the property grid toolbar for floating property page items, which is a single
 * show-on-plan button. Clicking it does not act at once. It stores the action on the page's view
 * model, marks it pending, breaks the current CAD user input and activates the CAD window. The
 * waiting loop in TreeFloatingWindowService then wakes, runs the action and resumes waiting.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.TreeFloatingPropertyPage
{
    public class TreeFloatingPpItemMenu : IPropertyGridMenuProvider
    {
        public virtual List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
        {
            var result = new List<PropertyGridButtonCommandItem>();
            // Only the first selected object decides, so objs must hold at least one element.
            // Items with no wrapped object get an empty toolbar.
            if (!(objs[0] is TreeFloatingPpItem treeItem) || treeItem.Object == null)
            {
                return result;
            }

            var showOnPlanMenuItem = new PropertyGridButtonCommandItem(
                "_showObjectOnPlan",
                CadToolwareLocalizationDictionary.ShowObjectOnPlan.GetLocalizedString(),
                Images.ShowOnPlan
            );
            showOnPlanMenuItem.Click += ShowObjectOnPlan;
            result.Add(showOnPlanMenuItem);

            return result;
        }

        private void ShowObjectOnPlan(object sender, PropertyGridButtonEventArg eventargs)
        {
            if (eventargs.GetFirst<TreeFloatingPpItem>() == null)
            {
                return;
            }

            if (!(eventargs.PropertyGrid is Studio.WPF.PropertyGrid.PropertyGridView propertyGridView) || !(propertyGridView.ParentForm is TreeFloatingPropertyPage parentForm))
            {
                return;
            }

            // The flag must be set before user input is broken. The service loop reads IsAction
            // when its wait ends, and a false flag there closes the page instead of running the
            // action.
            parentForm.ViewModel.IsAction = true;
            parentForm.ViewModel.Action = ShowOnPlan;
            CwPlatform.ResolveNotNull<ICwCadSelectionManager>().BreakUserInput();
            CwPlatform.ResolveNotNull<IEngProjectService>().ActivateCadWindow();
        }

        /// <summary>
        /// Anything other than a TreeFloatingPpItem is ignored.
        /// </summary>
        private void ShowOnPlan(object obj)
        {
            (obj as TreeFloatingPpItem)?.ShowOnPlan();
        }
    }
}
