/*
 * Builds one tree section item from a net and the wizard coordinator, and exposes an integer Order
 * and a Rebuild call.
 */
using Prisarix.Acad;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;

public interface IObjectModelTreeContributor
{
	int Order { get; }

	IItem BuildSection(IAcadNet net, Prisarix.CAE.Module.BuildingModel.GUI.ModelWizardCoordinator modelWizardCoordinator);

	void Rebuild();
}
