/*
 * Binds the base mark-object provider to Cleanout, so vertical pipe fixtures also match when their
 * FixtureType is TbFixtureType.Cleanout.
 */
using Prisarix.Acad;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class CleanoutMarkObjectProvider : TbFixtureMarkObjectProviderBase<Cleanout>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.Cleanout;
    }
}
