/*
 * Lists the calculated data of a heating device: a settable number, plus read-only room name,
 * average temperature, heat load, coolant flow, heat flow density, real heat and calculated area.
 */
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingDeviceCalcData : IHeatingDevice, ILocalResistanceObject
{
	int Number { get; set; }
	string RoomName { get; }
	double AverageTemperature { get; }
	double HeatLoad { get; }
	double CoolantFlow { get; }
	double HeatFlowDensity { get; }
	double RealHeat { get; }
	double CalculatedArea { get; }
}
