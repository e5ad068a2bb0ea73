using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Kit.ContextMenu;

namespace Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;

public interface IModelWizardContextMenuContributor
{
	void Register(ContextMenuManagerByType contextMenuManager,
		IWizardExternalActionContext buildingModelService);
}
