/*
 * Reports one flag: whether the run is for demonstration.
 */
namespace Prisarix.Platform.Licensing.DemonstrationCheck;

public interface IDemonstrationChecker
{
	bool IsForDemonstration { get; }
}
