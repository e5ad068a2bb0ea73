/*
 * Image indexes 0 to 7. The values are explicit, so reordering members keeps them.
 */
namespace Prisarix.Electrica.Calc
{
	public enum Images : int
	{
		Lighting			= 0,
		Power				= 1,
		Emergency			= 2,
		PcData				= 3,
		SupplyNet			= 4,
		DistributionNet		= 5,
		DefaultPcResult		= 6,
        Room                = 7
	}
}
