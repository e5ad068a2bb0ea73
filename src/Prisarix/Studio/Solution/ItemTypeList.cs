/*
 * Keeps item types of class T in an item collection and lets the same list be used as a collection
 * of their interface I. Reads through the interface indexers go to the base collection's own
 * indexers. Writes, searches, insertion, removal, enumeration and change events go to an
 * ItemSubCollection view built over this list.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Список описаний типов <typeparamref name="T"/>, видимый и как коллекция их интерфейса
    /// <typeparamref name="I"/>; тип находится и по своему классу элемента.
    /// </summary>
    public class ItemTypeList<T, I> : ItemCollection<T>, IItemTypes<I>
        where T : ItemType, I
        where I : class, IItemType, IItem
    {
        /// <summary>
        /// View over this same list that does the interface-typed work. It is created once, in the
        /// constructor.
        /// </summary>
        private readonly ItemSubCollection<T, I> _view;

        public ItemTypeList(IItemComposite itemComposite)
            : base(itemComposite)
        {
            _view = new ItemSubCollection<T, I>(this);
        }

        /// <summary>
        /// Тип, класс элемента которого – <paramref name="type"/>, или null.
        /// </summary>
        public I this[Type type]
        {
            get
            {
                // Linear scan that returns the first type whose Object equals the given type. When
                // several types share a class, only the earliest one is found.
                foreach (var item in this)
                {
                    if (item.Object == type)
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        I IItemCollection<I>.this[int index] => this[index];

        I IItemCollection<I>.this[string name] => this[name];

        I IList<I>.this[int index]
        {
            get => this[index];
            // Reads come from the base indexer, while writes go through the view.
            set => _view[index] = value;
        }

        event EventHandler<ItemCollectionChangeEventArgs> IItemCollection<I>.CollectionChanged
        {
            add => _view.CollectionChanged += value;
            remove => _view.CollectionChanged -= value;
        }

        void IItemCollection<I>.Remove(Func<I, bool> predicate) => _view.Remove(predicate);

        int IList<I>.IndexOf(I item) => _view.IndexOf(item);

        void IList<I>.Insert(int index, I item) => _view.Insert(index, item);

        void ICollection<I>.Add(I item) => _view.Add(item);

        bool ICollection<I>.Contains(I item) => _view.Contains(item);

        void ICollection<I>.CopyTo(I[] array, int arrayIndex) => _view.CopyTo(array, arrayIndex);

        bool ICollection<I>.Remove(I item) => _view.Remove(item);

        IEnumerator<I> IEnumerable<I>.GetEnumerator() => _view.GetEnumerator();
    }
}
