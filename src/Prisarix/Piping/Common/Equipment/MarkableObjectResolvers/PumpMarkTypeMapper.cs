/*
 * Registered as a component, this mapper ties the Prisarix.WS.Equipment.Pump implementation type
 * to the IPump mark type, whatever object GetMarkType receives.
 */
using System;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Utils;
using Prisarix.WS.Equipment;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    [Component]
    public sealed class PumpMarkTypeMapper : IBuildingMarkTypeMapper
    {
        public Type GetImplementationType()
        {
            return typeof(Prisarix.WS.Equipment.Pump);
        }

        public Type GetMarkType(IBuildingInfoMark acadObject)
        {
            return typeof(IPump);
        }
    }
}
