/*
 * Supplies the property-grid toolbar for a notifier item. It adds a direction button only when the
 * first selected object is a notifier with a database reference that supports a sound zone.
 * Clicking the button stores SelectDirection as the floating page's pending action and hands focus
 * to the CAD window. SelectDirection then shows the notifier on the plan and starts picking its
 * supporting point.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems
{
    public sealed class OpsNotifierTreeFloatingPpItemMenu : TreeFloatingPpItemMenu
    {
        private readonly ICadShowOnPlanService _cadShowOnPlanService;
        private readonly ICwCadSelectionManager _cwCadSelectionManager;
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// All three services are resolved once, when the menu is constructed; ResolveNotNull is
        /// used, so a service that cannot be resolved is not silently kept as null.
        /// </summary>
        public OpsNotifierTreeFloatingPpItemMenu()
        {
            _cadShowOnPlanService = CwPlatform.ResolveNotNull<ICadShowOnPlanService>();
            _cwCadSelectionManager = CwPlatform.ResolveNotNull<ICwCadSelectionManager>();
            _engProjectService = CwPlatform.ResolveNotNull<IEngProjectService>();
        }

        #region Override

        public override List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
        {
            var list = base.GetToolStripItems(objs);

            // Only the first selected object decides; for any other item type, or an empty
            // database reference, or no sound-zone support, the base items are returned unchanged.
            if (objs[0] is not OpsNotifierTreeFloatingPpItem item || item.Object is not IOpsNotifier notifier)
            {
                return list;
            }

            if (notifier.IsEmptyDbRef())
            {
                return list;
            }

            if (!notifier.IsSoundZoneSupported())
            {
                return list;
            }

            // The string is the command's identifier; the visible label comes from localization.
            var res = new PropertyGridButtonCommandItem(
                "_chooseNotifierAxeOnPlan",
                ObjectLibOpsLocalizationDictionary.NotifiersDirection.GetLocalizedString(),
                CAE.Images.CirclePlus);
            res.Click += ChooseNotifierAxeOnPlan;
            list.Add(res);

            return list;
        }

        #endregion Override

        #region Select Axe On Plan

        private void ChooseNotifierAxeOnPlan(object sender, PropertyGridButtonEventArg eventargs)
        {
            var item = eventargs.GetFirst<TreeFloatingPpItem>();
            if (item is null)
            {
                return;
            }

            // Proceeds only when the grid is hosted in a TreeFloatingPropertyPage, because the
            // pending action is stored on that form's view model.
            if (eventargs.PropertyGrid is not Studio.WPF.PropertyGrid.PropertyGridView {ParentForm: TreeFloatingPropertyPage myform})
            {
                return;
            }

            myform.ViewModel.IsAction = true;
            myform.ViewModel.Action = SelectDirection;
            // Interrupts any user input the CAD selection manager has in progress before focus
            // moves to the CAD window.
            _cwCadSelectionManager.BreakUserInput();
            _engProjectService.ActivateCadWindow();
        }

        private void SelectDirection(object obj)
        {
            if ((obj as OpsNotifierTreeFloatingPpItem)?.Object is not OpsNotifier notifier)
            {
                return;
            }

            // Zooms to the notifier at scale 0.5 and selects it without waiting for input, so the
            // point selection that follows can start immediately.
            _cadShowOnPlanService.ShowObjects(new List<GlobalId> {notifier.AcId},
                new ShowObjectSettings {ZoomScale = 0.5, Select = true, WaitUserInput = false});
            _engProjectService.ActivateCadWindow();
            new OpsNotifierMenu().SelectSupportingPoint(notifier);
        }

        #endregion
    }
}
