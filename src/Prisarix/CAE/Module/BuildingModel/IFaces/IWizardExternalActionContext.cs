/*
 * Lets an external action hide the wizard through one call.
 */
namespace Prisarix.CAE.Module.BuildingModel.IFaces;

public interface IWizardExternalActionContext
{
	void HideForExternalAction();
}
