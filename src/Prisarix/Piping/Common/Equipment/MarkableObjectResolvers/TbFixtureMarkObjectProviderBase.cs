/*
 * Base for fixture mark-object providers. An area object that is already TFixtureType is returned
 * alone, an AcadNode's ITbFixture children are filtered through IsCorrectFixtureType, and anything
 * else yields an empty list. Subclasses supply only the TbFixtureType value that marks a
 * TbVerticalPipeFixture as the same kind of fixture.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public abstract class TbFixtureMarkObjectProviderBase<TFixtureType> : IBuildingMarkObjectProvider
        where TFixtureType : class, ITbFixture, IBuildingInfoMark
    {
        protected abstract TbFixtureType GetVerticalFixtureEnumIdentifier();

        public List<IBuildingInfoMark> GetMarkObjects(IAreaObject areaObject)
        {
            if (areaObject is TFixtureType s)
            {
                return new List<IBuildingInfoMark> { s };
            }

            if (!(areaObject is AcadNode node))
            {
                return new List<IBuildingInfoMark>();
            }

            var objects = node.GetChildren<ITbFixture>().Where(IsCorrectFixtureType);
            return objects.Cast<IBuildingInfoMark>().ToList();
        }

        /// <summary>
        /// A child matches either by being TFixtureType or by being a TbVerticalPipeFixture with a
        /// non-null Db whose FixtureType equals the subclass value. For example, a vertical fixture
        /// with FixtureType Valve matches only in the provider that returns TbFixtureType.Valve.
        /// </summary>
        private bool IsCorrectFixtureType(ITbFixture arg)
        {
            if (arg is TFixtureType)
            {
                return true;
            }

            if (!(arg is TbVerticalPipeFixture verticalFixture))
            {
                return false;
            }

            if (verticalFixture.Db?.GetType() == null)
            {
                return false;
            }

            var fixtureType = GetVerticalFixtureEnumIdentifier();
            if (verticalFixture.FixtureType != fixtureType)
            {
                return false;
            }

            return true;
        }
    }
}
