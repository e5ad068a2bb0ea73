/*
 * Turns each special equipment item in objList whose IsSpec is true into a DbSpecialEquipementRef
 * made by the net's object factory. Each reference carries the item's DbId. The returned set holds
 * only these references, and objList is not changed.
 */
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.WS.Equipment;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;

namespace Prisarix.Heating
{
    using Prisarix.CAE;
    using Prisarix.PipingDB.Environment;

    /// <summary>
    /// Поиск элементов спецификации для специального оборудования
    /// </summary>
    public sealed class HtSpecialEquipmentSpecCollector: IExtraObjectCollector
    {
        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net, HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
        {
            // A null net, objList or filter info throws before any work is done.
            Guard.ThrowIf.Argument.IsNull(specFiltersInfo, nameof (specFiltersInfo));
            Guard.ThrowIf.Argument.IsNull(objList, nameof(objList));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            var linkList = new HashSet<IDbSpecificationObject>();
            //Устройства, лежащие в спецификации
            foreach (var specialEquipment in from object e in objList
                                             where e is SpecialEquipement
                                             select e as SpecialEquipement into device
                                             where device.IsSpec
                                             select device)
            {
                Guard.ThrowIf.Variable.IsNull(specialEquipment, nameof(specialEquipment));
                // The instance comes from the net's factory rather than from new, so the net
                // decides how it is built.
                var obj = net.ObjectFactory.CreateObjectInstance(typeof(DbSpecialEquipementRef)) as IDbSpecificationObject;
                if (obj == null)
                {
                    // If the factory returns null, or an object that is not an
                    // IDbSpecificationObject, that item is skipped without an error.
                    continue;
                }
                // Copying DbId links the reference to the same database record as the equipment.
                obj.DbId = specialEquipment.DbId;
                linkList.Add(obj);
            }
            return linkList;
        }
    }
}
