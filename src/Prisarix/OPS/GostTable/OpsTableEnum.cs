/*
 * Identifies the OPS tables by kind, covering sensor, noise level and frequency correction tables.
 */
namespace Prisarix.OPS.GostTable;

public enum OpsTableEnum
{
	POINT_SMOKE,
	POINT_THERMAL,
	LINEAR_SMOKE,
	LINEAR_THERMAL,
	NOISE_LEVEL_REFERENCE,
	FREQUENCY_CORRECTION
}
