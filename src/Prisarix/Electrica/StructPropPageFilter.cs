/*
 * Hides internal helper objects from the property grid and the control-cable tree by installing
 * one predicate in both during Initialize. TreeFilter keeps everything when hidden objects are
 * requested, and also keeps any item that is not a container. For containers it decides by the
 * owner's type, rejecting joints, slave parts, control panels, fider gadgets and trace segments. A
 * cable out is the exception: it stays visible only when its parent object is a case.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.SelectionPropPageService;
using Prisarix.ModuleBase;
using Prisarix.Platform;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Component]
    public sealed class StructPropPageFilter : CwComponent, IStructPropPageFilter
    {
        private readonly IScsControlCableMaster _scsControlCableMaster;
        private readonly ICaeSelectionPropPageService _caeSelectionPropPageService;

        public StructPropPageFilter(IScsControlCableMaster scsControlCableMaster, ICaeSelectionPropPageService caeSelectionPropPageService)
        {
            _scsControlCableMaster = scsControlCableMaster;
            _caeSelectionPropPageService = caeSelectionPropPageService;
        }

        public override void Initialize()
        {
            // Both consumers share this one method, so a change here affects the property grid and
            // the control-cable tree together.
            PropertyGrid.RedundantFilter = TreeFilter;
            _scsControlCableMaster.TreeFilter = TreeFilter;
        }

        public bool TreeFilter(IItem item)
        {
            // The show-hidden switch overrides every rule below.
            if (_caeSelectionPropPageService.ShowHiddenObjects)
                return true;
            ItemContainer? container = item as ItemContainer;
            if (container == null)
                return true;
            object owner = container.ContainerOwner;

            if (owner is IDataJoint)
                return false;
            if (owner is ElFiderSlave)
                return false;
            if (owner is ElSocketSlave)
                return false;
            if (owner is ElSectionSlave)
                return false;
            // Example: a cable out whose parent is an ElCase returns true; under any other parent
            // it returns false.
            if (owner is ScsCableOut)
            {
                if (((IAcadObject)owner).ParentObject is ElCase)
                    return true;
                return false;
            }
            if (owner is ScsCableSlave)
                return false;
            if (owner is ElControlPanel)
                return false;
            if (owner is ElFiderGadget)
                return false;
            if (owner is TraceSegment)
                return false;

            // Containers whose owners match none of the types above stay visible.
            return true;
        }
    }
}
