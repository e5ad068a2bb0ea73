/*
 * Declares a building model object that also exposes its fixture database record.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Module.BuildingModel.ModelObjects
{
    public interface ITbFixtureElementModel : IBuildingModelObject
    {
        DbFixture Db { get; }
    }
}
