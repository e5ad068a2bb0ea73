/*
 * Binds the base provider to CleanoutEnd, so vertical pipe fixtures also match when their
 * FixtureType is TbFixtureType.CleanoutEnd.
 */
using Prisarix.CAE.Db;
using Prisarix.CAE.Model;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class CleanoutEndMarkObjectProvider : TbFixtureMarkObjectProviderBase<CleanoutEnd>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.CleanoutEnd;
    }
}
