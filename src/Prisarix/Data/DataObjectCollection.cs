/*
 * Binds ItemCollectionAdapter to the composite's DataObject items, exposed as IDataObject, and
 * adds no members of its own.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal class DataObjectCollection : ItemCollectionAdapter<DataObject, IDataObject>, IDataObjectCollection
{
	#region Конструктор

	public DataObjectCollection(IItemComposite itemComposite)
		: base(itemComposite)
	{
	}

	#endregion
}
