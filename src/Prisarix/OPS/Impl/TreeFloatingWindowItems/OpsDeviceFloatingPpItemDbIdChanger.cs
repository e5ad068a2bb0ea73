/*
 * Handles the property-grid button that changes the database reference of devices in the tree's
 * floating property page. It collects the edited items, hands their objects to the replace service
 * with the handler's sync strategy, then redraws the node objects and refreshes each item's
 * displayed text.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems
{
    public sealed class OpsDeviceFloatingPpItemDbIdChanger : SyncPropPageButtonHandler
    {
        private readonly IOpsReplaceService _replaceService;

        #region

        public OpsDeviceFloatingPpItemDbIdChanger(IOpsReplaceService replaceService)
        {
            Guard.ThrowIf.Argument.IsNull(replaceService, nameof(replaceService));
            _replaceService = replaceService;
        }

        public override void Do()
        {
            var treeViewItem = ObjectTypeDescriptor.GetEditedObjects(ObjDesc).OfType<TreeFloatingPpItem>().ToList();
            List<IAcadDbIdObject> devices = treeViewItem.Select(item => item.Object as IAcadDbIdObject).ToList();
            _replaceService.UpdateItem(devices, SyncStrategy);
            // Only objects that are AcadNode get a redraw; the rest were updated by the replace
            // service alone.
            devices.OfType<AcadNode>().ForEach(o => o.UpdateView(false));
            // Raising a change for Text makes bound views re-read each item's caption after the
            // replacement.
            treeViewItem.ForEach(t => t.InvokePropertyChanged(nameof(TreeFloatingPpItem.Text)));
        }

        #endregion
    }
}
