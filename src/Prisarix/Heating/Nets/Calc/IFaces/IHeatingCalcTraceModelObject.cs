/*
 * Declares a pipe trace segment in the heating calculation, joining the calculation object,
 * temperature loss, local resistance and trace contracts. It exposes the tube segment and stand
 * pipe name. Callers can set a minimum diameter from a velocity range and add a heat portion for
 * each device.
 */
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingCalcTraceModelObject : IHeatingCalcModelObject, ITemperatureLossObject,
    ILocalResistanceObject, IHeatingCalcTrace
{
	TubeModel TraceSegment { get; }

	string StandPipeName { get; }

	bool FeadSystem { get; }

	bool AutoSelect { get; }

	bool IsSelected { get; }


	void SetMinDiameterByAllowVelocity(double minVelocity, double maxVelocity);

	void AddDeviceHeatPortion(IHeatingCalcDeviceModelObject htDeviceInfo, double heatPortion);
}
