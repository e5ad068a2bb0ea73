/*
 * Binds ItemCollectionAdapter to the composite's DataField items, exposed as IDataField, and adds
 * no members of its own.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal class DataFieldCollection : ItemCollectionAdapter<DataField, IDataField>, IDataFieldCollection
{
	#region Конструктор

	public DataFieldCollection(IItemComposite itemComposite)
		: base(itemComposite)
	{
	}

	#endregion
}
