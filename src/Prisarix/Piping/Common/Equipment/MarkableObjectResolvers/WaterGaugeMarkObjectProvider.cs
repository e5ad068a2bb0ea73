/*
 * Returns the markable water gauges for an area object. An object that is itself an IWaterGauge is
 * returned alone, an AcadNode yields all its IWaterGauge children, and anything else gives an
 * empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class WaterGaugeMarkObjectProvider : IBuildingMarkObjectProvider
    {
        public List<IBuildingInfoMark> GetMarkObjects(IAreaObject areaObject)
        {
            if (areaObject is IWaterGauge w)
            {
                return new List<IBuildingInfoMark> { w };
            }

            // Because the IWaterGauge test runs first, a gauge that is also a node returns only
            // itself, and its children are not searched.
            if (!(areaObject is AcadNode node))
            {
                return new List<IBuildingInfoMark>();
            }

            return node.GetChildren<IWaterGauge>().Cast<IBuildingInfoMark>().ToList();
        }
    }
}
