/*
 * Registered as a component, this mapper gives TbVerticalPipeFixture objects their mark type.
 * Objects that are not such fixtures get null, and other fixture kinds resolve through
 * TbFixtures.GetUgoTypeByEnum.
 */
using System;
using Prisarix.CAE.Db;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Utils;
using Prisarix.WS;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    [Component]
    public sealed class VerticalFixtureMarkTypeMapper : IBuildingMarkTypeMapper
    {
        public Type GetImplementationType()
        {
            return typeof(TbVerticalPipeFixture);
        }

        public Type GetMarkType(IBuildingInfoMark acadObject)
        {
            var fixture = acadObject as TbVerticalPipeFixture;
            if (fixture == null)
            {
                return null;
            }

            var fixtureType = fixture.FixtureType;
            // Fire cocks, pumps, compensating fire controllers and sprinkler fire controllers get
            // no mark type from this mapper and return null, like non-fixtures.
            if (fixtureType == TbFixtureType.FireCock
                || fixtureType == TbFixtureType.Pump
                || fixtureType == TbFixtureType.CompensatingFireController
                || fixtureType == TbFixtureType.SprinklerFireController)
            {
                return null;
            }

            return TbFixtures.GetUgoTypeByEnum(fixtureType);
        }
    }
}
