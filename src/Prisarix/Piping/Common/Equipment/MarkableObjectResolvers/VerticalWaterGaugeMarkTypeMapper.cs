/*
 * Registered as a component, this mapper ties TbVerticalWaterGauge to the IWaterGauge mark type,
 * whatever object GetMarkType receives.
 */
using System;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    [Component]
    public sealed class VerticalWaterGaugeMarkTypeMapper : IBuildingMarkTypeMapper
    {
        public Type GetImplementationType()
        {
            return typeof(TbVerticalWaterGauge);
        }

        public Type GetMarkType(IBuildingInfoMark acadObject)
        {
            return typeof(IWaterGauge);
        }
    }
}
