using Prisarix.Acad.CadCommand;

namespace Prisarix.Heating.Nets.Calc.Extensions.CadContextMenu.CalcHeatForDevices
{
	/// <summary>
	/// Marker interface through which the builder receives <see cref="CalcHeatForDevicesCadCommand"/>.
	/// </summary>
	public interface ICalcHeatForDevicesCadCommand : ICadCommand
	{
	}
}
