/*
 * Two parameterless steps: placing fittings on the plan and installing fittings.
 */
namespace Prisarix.SCS
{
	public interface IScsFittingInstaller
	{
		void SetFittingsOnPlan();

		void InstallFittings();
	}
}
