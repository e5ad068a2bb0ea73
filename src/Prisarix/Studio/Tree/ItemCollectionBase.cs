using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Studio.Reflection;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Абстракная коллекция, состоящая из элементов типа T
    /// </summary>
    /// <typeparam name="T">Тип элемента коллекции</typeparam>
    [Serializable]
    public class ItemCollectionBase<T> : ItemList<T> where T : Item
    {
        /// <summary>
        /// The owner set as parent on every item added or inserted here.
        /// </summary>
        private readonly IItemComposite _itemComposite;

        /// <summary>
        /// Создаёт новую коллекцию для указанного объекта
        /// </summary>
        /// <param name="itemComposite">Родительский объект, содержащий данную коллекцию</param>
        public ItemCollectionBase(IItemComposite itemComposite)
        {
            _itemComposite = itemComposite;
        }

        /// <summary>
        /// Добавление элемента информации в коллекцию.
        /// </summary>
        /// <param name="item">Элемент информации</param>
        public override void Add(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // The field is set directly, so an item already held by another collection is not
            // removed from it.
            item._Parent = _itemComposite;

            base.Add(item);
        }

        /// <summary>
        /// Удаление элемента информации из коллекции.
        /// </summary>
        /// <param name="item">Элемент информации</param>
        public override bool Remove(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // Called before the link is cleared, including when the item turns out not to be in
            // the list.
            OnChildBeforeRemove(item);

            var parent = item._Parent;
            item._Parent = null;

            var result = base.Remove(item);
            if (!result)
            {
                // Restores the link when the item was not in the list, so a failed removal leaves
                // the item unchanged.
                item._Parent = parent;
            }

            return result;
        }

        public override void Insert(int index, T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // Same parent linking as in Add, done before the item is placed in the list.
            item._Parent = _itemComposite;

            base.Insert(index, item);
        }
    }
}
