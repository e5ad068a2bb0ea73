/*
 * Declares a fixture in the heating calculation model. It joins the general calculation object
 * with temperature loss and local resistance. It exposes the fixture element, its database
 * records, a calculated diameter and an auto-select flag, plus a selection step that takes a pipe
 * record.
 */
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingCalcFixtureModelObject : IHeatingCalcModelObject, ITemperatureLossObject,
    ILocalResistanceObject
{
    TbFixtureElementModel Fixture { get; }

    bool AutoSelect { get; }

    double CalculatedDiameter { get; }

    DbFixture DbFixture { get; }

    DbPipingDeviceBase DbObject { get; }

    void AutoSelectDb(DbPipe pipe);
}
