/*
 * Sets the plan template from a file path string through one void call.
 */
namespace Prisarix.CAE.SettingsAddIns
{
	public interface IPlanTemplateService
	{
		void SetPlanTemplate(string filePath);
	}
}
