/*
 * Accepts an air temperature only within the inclusive range -273 to 100, so the -1000 default
 * always fails.
 */
namespace Prisarix.Heating.Nets.Calc
{
	public static class AirTemperatureValidator
	{
		public const double InvalidDefaultTemperature = -1000;
		public static bool Validate(double value)
		{
			return value >= -273 && value <= 100;
		}
	}
}
