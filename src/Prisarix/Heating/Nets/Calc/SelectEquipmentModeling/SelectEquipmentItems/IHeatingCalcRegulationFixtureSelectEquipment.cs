/*
 * Lets an equipment selection item expose the regulation fixture model object it refers to.
 */
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;

public interface IHeatingCalcRegulationFixtureSelectEquipment
{
	IHeatingCalcRegulationFixtureModelObject RegulationFixtureModelObject { get; }
}
