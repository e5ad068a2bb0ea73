/*
 * Extends a network calculator with three steps: setting air temperature on model objects,
 * computing inlet temperatures along rings from a feed temperature, and numbering devices across
 * rings.
 */
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingHeatCalculator : IHeatingCalcNetworkCalculator
{
	void SetAirTemperatureForModelObjects(IHeatingCalcNetwork network);
	void CalcObjectsInTemperature(IEnumerable<IHeatingCirculatingRing> rings, double feedTemperature);
	void NumerateDevices(IEnumerable<IHeatingCirculatingRing> deviceModelObjects);
}
