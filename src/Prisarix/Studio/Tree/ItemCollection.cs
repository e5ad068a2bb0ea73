/*
 * Lets a collection of concrete items of type T also be used as an IItemCollection of IItem. Each
 * IItem-based member converts its argument with "as T", so an item of another type becomes null
 * before it reaches ItemCollectionBase. Typed operations, including setting the parent in Add and
 * Insert, stay in the base classes.
 */
using System;
using System.Collections.Generic;

using Prisarix.Studio.Reflection;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Коллекция, состоящая из элементов типа T. Можно перечислять как элементы типа T, так и элементы интерфейса IItem.
    /// </summary>
    /// <typeparam name="T">Тип элемента коллекции</typeparam>
	[Serializable]
    public class ItemCollection<T> : ItemCollectionBase<T>, IItemCollection<IItem> where T : Item
    {
        public ItemCollection(IItemComposite itemComposite) : base(itemComposite)
        {
        }

        #region IItemCollection<IItem> Members
        IItem IItemCollection<IItem>.this[int index]
        {
            get { return this[index]; }
        }

        IItem IItemCollection<IItem>.this[string name]
        {
            get { return this[name]; }
        }

        /// <summary>
        /// An IItem that is not a T becomes null, and ItemCollectionBase.Add then rejects it
        /// through its null guard.
        /// </summary>
        void ICollection<IItem>.Add(IItem item)
        {
            var value = item as T;
            base.Add(value);
        }

        bool ICollection<IItem>.Contains(IItem item)
        {
            var value = item as T;
            return Contains(value);
        }

        /// <summary>
        /// Writes items in collection order starting at arrayIndex without checking the array
        /// length first, so a short array fails partway with an index exception.
        /// </summary>
        void ICollection<IItem>.CopyTo(IItem[] array, int arrayIndex)
        {
            var index = arrayIndex;
            
            foreach (var item in this)
            {
                array[index] = item;
                ++index;
            }
        }

        /// <summary>
        /// A non-T item turns into null here and is rejected by the null guard in
        /// ItemCollectionBase.Remove rather than returning false.
        /// </summary>
        bool ICollection<IItem>.Remove(IItem item)
        {
            var value = item as T;
            return base.Remove(value);
        }

        /// <summary>
        /// Wraps the typed enumerator so each T is yielded as IItem, and disposes it when
        /// enumeration ends or stops early.
        /// </summary>
        IEnumerator<IItem> IEnumerable<IItem>.GetEnumerator()
        {
            using (var enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }
        }
        #endregion

        #region IList<IItem> Members

        public int IndexOf(IItem item)
        {
            var value = item as T;
            return base.IndexOf(value);
        }

        public void Insert(int index, IItem item)
        {
            var value = item as T;
            base.Insert(index, value);
        }

        /// <summary>
        /// The setter converts through "as T", so assigning an item of another type stores null at
        /// that index.
        /// </summary>
        IItem IList<IItem>.this[int index]
        {
            get { return this[index]; }
            set
            {
                var val = value as T;
                this[index] = val;
            }
        }
        #endregion
    }
}
