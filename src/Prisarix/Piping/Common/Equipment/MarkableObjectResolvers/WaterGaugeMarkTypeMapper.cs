/*
 * Gives TbWaterGouge objects the IWaterGauge mark type, the same one
 * VerticalWaterGaugeMarkTypeMapper returns, so plain and vertical gauges share one mark type.
 */
using System;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Utils;
using Prisarix.WS;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    /// <summary>
    /// Maps TbWaterGouge to IWaterGauge for every instance, ignoring the argument.
    /// </summary>
    [Component]
    public sealed class WaterGaugeMarkTypeMapper : IBuildingMarkTypeMapper
    {
        public Type GetImplementationType()
        {
            return typeof(TbWaterGouge);
        }

        /// <summary>
        /// No type or null check is made, so any argument, null included, yields IWaterGauge.
        /// </summary>
        public Type GetMarkType(IBuildingInfoMark acadObject)
        {
            return typeof(IWaterGauge);
        }
    }
}
