/*
 * Specification item for a shell device that is not attached to a radiator. HtDevicesSpecCollector
 * creates it for every SmoothPipesCase found in a specification.
 */
using Prisarix.Acad;
using Prisarix.WS.Equipment;
using Prisarix.Platform;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.CAE.Model.BoM;
using Prisarix.Graphic;

namespace Prisarix.Heating.Nets
{
    using Prisarix.Reflection;
    using Prisarix.CAE;
    using Nets;
    using Nets.Radiators;

    /// <summary>
    /// Специализированный элемент спецификации для обечаек(кроме ситуации, когда обечайка пришита к радиатору)
    /// </summary>
    [Item(Targets = ItemTargets.Members, TypeConverter = typeof(HtSmoothPipesCaseSpecObjectPropertyConverter))]
    public class HtSmoothPipesCaseSpecObject : HtDeviceSpecObject
    {
        public HtSmoothPipesCaseSpecObject()
        {
        }

        /// <summary>
        /// All state comes from the base HtDeviceSpecObject; this constructor only passes the
        /// device on to it.
        /// </summary>
        public HtSmoothPipesCaseSpecObject(HeatingReDrawableDevice device) : base(device)
        {
        }
    }
}
