/*
 * Returns the markable pumps for an area object. An object that is itself an IPump is returned
 * alone, an AcadNode yields all its IPump children, and anything else gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class PumpMarkObjectProvider : IBuildingMarkObjectProvider
    {
        public List<IBuildingInfoMark> GetMarkObjects(IAreaObject areaObject)
        {
            if (areaObject is IPump p)
            {
                return new List<IBuildingInfoMark> { p };
            }

            // Because the IPump test runs first, a pump that is also a node returns only itself,
            // and its children are not searched.
            if (!(areaObject is AcadNode node))
            {
                return new List<IBuildingInfoMark>();
            }

            return node.GetChildren<IPump>().Cast<IBuildingInfoMark>().ToList();
        }
    }
}
