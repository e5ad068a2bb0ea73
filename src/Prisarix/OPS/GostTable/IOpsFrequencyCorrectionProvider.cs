/*
 * Contract returning a numeric correction for a sound frequency.
 */
#nullable enable
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.GostTable;

public interface IOpsFrequencyCorrectionProvider
{
	double GetCorrection(SoundFrequency frequency);
}
