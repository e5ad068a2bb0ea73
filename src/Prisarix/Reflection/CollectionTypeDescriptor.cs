using System.Collections;

namespace Prisarix.Reflection
{
    /// <summary>
    /// A list with the item type of its elements: the value that a collection property shows in
    /// the property grid.
    /// </summary>
    public sealed class CollectionTypeDescriptor : ICollectionTypeDescriptor
    {
        public CollectionTypeDescriptor(IList collection, IItemType itemType)
        {
            Collection = collection;
            ItemType = itemType;
        }

        public IList Collection { get; }

        public IItemType ItemType { get; set; }
    }
}
