/*
 * Shared numeric constants for heat calculations: a standard air temperature with minimum and
 * maximum values, a standard heat load and a standard coolant flow.
 */
namespace Prisarix.Heating.Nets.Calc.CalcHelpers
{
	class HeatCalcConstants
	{
		public const double StandartAirTemperature = 20;
		public const double MinAirTemperature = -273;
		public const double MaxAirTemperature = 100;

		public const double StandartHeatLoad = 70;
		public const double StandartCoolantFlow = 360;
	}
}
