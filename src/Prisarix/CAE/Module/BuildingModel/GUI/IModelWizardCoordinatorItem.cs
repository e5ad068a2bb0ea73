/*
 * A coordinator tree item that raises property changes and can refresh its text and save itself.
 */
using System.ComponentModel;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.GUI;

public interface IModelWizardCoordinatorItem : IItem,
	ICategoryProvider, INotifyPropertyChanged
{
	void UpdateText();

	void Save();
}
