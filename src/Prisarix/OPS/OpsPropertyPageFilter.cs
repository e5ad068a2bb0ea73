/*
 * Decides whether property-grid items and connection-wizard tree nodes pass a filter, returning
 * true or false for the drawing object behind each one. Initialize hands the two predicates to the
 * CAE property grid and to the master-device connection service. Each predicate unwraps its item
 * to an IAcadObject and passes it to CheckObject; items that cannot be unwrapped pass. CheckObject
 * rejects a fixed set of joint, slave, cable and segment types, judges slot sockets by their
 * parent type and by the optional link list, and otherwise searches child objects for a listed
 * socket. SetSuitableLinks and ClearSuitableLinks switch the link checks on and off; while the
 * list is null, every link check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.AttacherComponent;
using Prisarix.Electrica;
using Prisarix.ModuleBase;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using CaeModule = Prisarix.CAE.Module;

namespace Prisarix.OPS
{
    [Component]
    public sealed class OpsPropertyPageFilter : CwComponent, IOpsPropertyPageFilter
    {
        /// <summary>
        /// Service that receives the wizard tree predicate in Initialize.
        /// </summary>
        private readonly IMasterDeviceConnecting _masterDeviceConnecting;

        public OpsPropertyPageFilter(IMasterDeviceConnecting masterDeviceConnecting)
        {
            _masterDeviceConnecting = masterDeviceConnecting;
        }

        public override void Initialize()
        {
            // This is an assignment rather than an event subscription, so it replaces any
            // predicate already set on RedundantFilter.
            CaeModule.PropertyGrid.RedundantFilter = PropGridTreeFilter;
            _masterDeviceConnecting.SetTreeFilter(ConnectWizardTreeFilter);
        }

        public bool PropGridTreeFilter(IItem item)
        {
            // An item that is not an ItemContainer, or whose owner is not an IAcadObject, returns
            // true.
            ItemContainer container = item as ItemContainer;
            IAcadObject obj = container?.ContainerOwner as IAcadObject;
            return obj == null || CheckObject(obj);
        }

        public bool ConnectWizardTreeFilter(IItem item)
        {
            // Only NodeBase items are checked, through RealObj; any other item returns true.
            NodeBase nodeBase = item as NodeBase;
            return nodeBase == null || CheckObject(nodeBase.RealObj);
        }

        private bool CheckObject(IAcadObject obj)
        {
            if (obj == null)
                return true;
            if (obj is IDataJoint)
                return false;
            if (obj is ElFiderSlave)
                return false;
            if (obj is ElSectionSlave)
                return false;
            if (obj is ScsCableOut)
                return false;
            if (obj is ScsCableSlave)
                return false;
            if (obj is TraceSegment)
                return false;
            if (obj is IOpsBoxLink)
                return false;

            IOpsSlotSocket socket = obj as IOpsSlotSocket;
            if (socket != null)
            {
                // With no link list set (null), every socket counts as a link; otherwise only a
                // socket contained in the list does.
                bool isOpsLink = _links == null || _links.Contains(socket);
                // For short-circuit protection devices, input sockets are always false and output
                // sockets follow isOpsLink.
                if (socket.ParentObject is IOpsShortCircuitProtectionDevice)
                {
                    if (socket.IsInput)
                        return false;
                    return isOpsLink;
                }
                if (socket.ParentObject is IOpsControlDevice)
                    return isOpsLink;
                if (socket.ParentObject is IOpsController)
                    return isOpsLink;
                if (socket.ParentObject is IOpsExecutiveDevice)
                    return isOpsLink;
                if (socket.ParentObject is IOpsNotifier)
                    return isOpsLink;
                if (socket.ParentObject is IOpsReservePowerSupply)
                    return isOpsLink;
                // obj and socket are the same reference, so these checks read the same parent;
                // control-and-operation devices only pass output sockets that are links.
                if (obj.ParentObject is IOpsControlAndOperationDevice)
                    return !socket.IsInput && isOpsLink;
                if (obj.ParentObject is IOpsSystemControlAccessDevice)
                    return isOpsLink;
                if (obj.ParentObject is IOpsVideoDevice)
                    return isOpsLink;
                if (obj.ParentObject is Prisarix.ObjectLib.WireCommon.ScsPanel.Panel.IScsPanel)
                    return isOpsLink;
                if (obj.ParentObject is IOpsAnnunciator)
                    return isOpsLink;
                if (obj.ParentObject is IOpsSecurityCamera)
                    return isOpsLink;
                // A socket under any other parent type is false, even when no link list is set.
                return false;
            }
            // Non-socket objects pass while no link list is set; otherwise a listed socket must
            // exist somewhere beneath them.
            return _links == null || IsChildContainSuitableLink(obj);
        }

        /// <summary>
        /// Called only while _links is non-null. Returns true for a star box, for a direct
        /// IOpsSlotSocket child found in _links, or when any IAcadMasterSlaveObject child passes
        /// the same test recursively.
        /// </summary>
        private bool IsChildContainSuitableLink(IAcadObject obj)
        {
            if (obj is IOpsStarBox)
                return true;
            var childs = obj.GetChildren<IAcadMasterSlaveObject>().ToList();
            return obj.GetChildren<IOpsSlotSocket>().Any(t => _links.Contains(t)) ||
                   childs.Any(IsChildContainSuitableLink);
        }

        public void SetSuitableLinks(List<IOpsSlotSocket> links)
        {
            // Copies the list, so later changes to the caller's list do not affect filtering; a
            // null argument throws from the List constructor.
            _links = new List<IOpsSlotSocket>(links);
        }

        public void ClearSuitableLinks()
        {
            // Null switches the link checks in CheckObject back to passing.
            _links = null;
        }

        private List<IOpsSlotSocket> _links;
    }
}
