using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// A file-kept item of a given item type (a workspace, a project) that carries an object of its
    /// own: the custom data that the item type gives it and that is written with the file.
    /// </summary>
    /// <typeparam name="T">Type of the carried object.</typeparam>
    public class PersistentItem<T> : Tree.PersistentItem, IObjectProvider<T> where T : class
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="itemType">Тип элемента.</param>
        public PersistentItem(IItemType itemType)
        {
            ItemType = itemType;
        }

        /// <summary>
        /// Тип элемента.
        /// </summary>
        public IItemType ItemType { get; }

        /// <summary>
        /// The carried object; null when the item has none.
        /// </summary>
        public T Object { get; set; }
    }
}
