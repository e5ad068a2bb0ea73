/*
 * Handles a property-page button press. It collects the objects being edited, keeps only those
 * that implement IAcadDbIdObject, and hands them with the handler's SyncStrategy to the injected
 * IElBusTypeSetter.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.ESN.Modul;
using Prisarix.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards
{
	public sealed class BusTypeDbIdChangerButtonHandler : SyncPropPageButtonHandler
    {
        private readonly IElBusTypeSetter _busTypeSetter;

        public BusTypeDbIdChangerButtonHandler(IElBusTypeSetter busTypeSetter)
        {
            Guard.ThrowIf.Argument.IsNull(busTypeSetter, nameof(busTypeSetter));
            _busTypeSetter = busTypeSetter;
        }

        public override void Do()
        {
            // The direct cast throws InvalidCastException if GetEditedObjects returns anything
            // other than a List<object>.
            var objList = (List<object>) ObjectTypeDescriptor.GetEditedObjects(ObjDesc);
            // Objects of other types are dropped silently, and an empty list is still passed to
            // UpdateItem.
            var acadDb_list = objList.OfType<IAcadDbIdObject>().ToList();

            _busTypeSetter.UpdateItem(acadDb_list, SyncStrategy);
        }
    }
}
