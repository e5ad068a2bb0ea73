using System;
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
    using Nets;
    using Nets.Radiators;

    /// <summary>
    /// Поиск объектов табличного отчета "Приборы отопления"
    /// </summary>
    public sealed class HtDevicesSpecCollector: IExtraObjectCollector
    {
        /// <summary>
        /// Picks HeatingReDrawableDevice items from objList whose IsSpec is true, and wraps each in
        /// a typed specification object. Any other objects are skipped. The result is a new set,
        /// and objList is not changed.
        /// </summary>
        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net, HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
        {
            var list = new HashSet<IDbSpecificationObject>();
            //Устройства, лежащие в спецификации
            foreach (var device in (from object e in objList
                                    where e is HeatingReDrawableDevice
                                    select e as HeatingReDrawableDevice).Where(device => device.IsSpec))
            {
                list.Add(CreateGroupObject(device));
            }

            return list;
        }

        /// <summary>
        /// The SmoothPipesCase test runs first, so a shell never reaches the radiator branch.
        /// </summary>
        private static HtDeviceSpecObject CreateGroupObject(HeatingReDrawableDevice device)
        {
            if (device is SmoothPipesCase)
            {
                return new HtSmoothPipesCaseSpecObject(device);
            }

            // Any device that is neither a shell nor a radiator throws, which aborts the whole
            // collection. Section radiators become HtRadiatorSpecObject and all other radiators
            // become HtConvectorSpecObject.
            if(device is not Radiator radiator)
            {
                throw new ArgumentException("Unknown object type", nameof(device));
            }

            //Есть два вида радиаторов: конвектора и секционные.
            return !radiator.IsSectionRadiator ? new HtConvectorSpecObject(device) : new HtRadiatorSpecObject(device);
        }
    }
}
