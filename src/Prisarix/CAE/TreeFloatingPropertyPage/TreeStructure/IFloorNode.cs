/*
 * An internal tree composite node with categories and change notification that carries a nullable
 * floor number.
 */
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure
{
	interface IFloorNode : IItemComposite, ICategoryProvider, INotifyPropertyChanged
	{
		int? Floor { get; }
	}
}
