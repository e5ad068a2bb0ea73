using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad
{
    /// <summary> Список объектов, с которым работает компонент AcadObject, при этом обновляя его свойство ParentObject у детей </summary>
    internal class AcadObjectCollection : IList<IAcadObject>, IList
    {
        private readonly List<IAcadObject> _items = new();

        public AcadObjectCollection(IAcadObject owner)
        {
            Owner = owner;
        }


        /// <summary> Возвращает перечислитель для этого списка. </summary>
        /// <returns> Структура перечислителя со списком. </returns>
        public List<IAcadObject>.Enumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary> Возвращает перечислитель для этого списка. </summary>
        IEnumerator<IAcadObject> IEnumerable<IAcadObject>.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary> Возвращает перечислитель для этого списка. </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        /// <summary> Добавляет элемент в список. </summary>
        /// <param name="item"> Объект, который необходимо добавить в список. </param>
        public void Add(IAcadObject item)
        {
            if (item == null)
            {
                return;
            }

            // Adding sets the item's parent link, which is what AcadObject.ParentObject reads; the
            // previous owner's list is not updated.
            item.ContentList.Parent = Owner;
            _items.Add(item);
        }

        /// <summary> Добавляет элемент в список. </summary>
        /// <param name="value"> Объект, который необходимо добавить в список. </param>
        /// <returns> Индекс последнего объекта в списке после добавления. </returns>
        int IList.Add(object value)
        {
            Add((IAcadObject)value);
            // Assumes the item was appended; for null nothing is added and the last existing index
            // is returned.
            return Count - 1;
        }

        bool IList.Contains(object value)
        {
            return ((IList)_items).Contains(value);
        }

        public void Clear()
        {
            foreach (IAcadObject item in _items)
            {
                // Every removed item loses its parent link so ParentObject falls back to the
                // stored id.
                item.ContentList.Parent = null;
            }

            _items.Clear();
        }

        int IList.IndexOf(object value)
        {
            return ((IList)_items).IndexOf(value);
        }

        /// <summary> Добавляет элемент в список. </summary>
        /// <param name="index"> Индекс для добавления. </param>
        /// <param name="value"> Объект, который необходимо добавить в список. </param>
        void IList.Insert(int index, object value)
        {
            Insert(index, (IAcadObject)value);
        }

        /// <summary> Удаляет элемент из списка. </summary>
        /// <param name="value"> Элемент, который необходимо удалить. </param>
        void IList.Remove(object value)
        {
            Remove((IAcadObject)value);
        }

        public bool Contains(IAcadObject item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(IAcadObject[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        /// <summary> Удалить item из списка </summary>
        /// <param name="item"> Элемент для удаления </param>
        /// <returns> Получилось ли удалить </returns>
        public bool Remove(IAcadObject item)
        {
            // The parent link is cleared even if the item was not in this list.
            Guard.ThrowIf.Argument.IsNull(item, "item");
            item.ContentList.Parent = null;
            return _items.Remove(item);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        /// <summary> Число объектов в списке. </summary>
        public int Count => _items.Count;

        object ICollection.SyncRoot => ((ICollection)_items).SyncRoot;

        bool ICollection.IsSynchronized => ((ICollection)_items).IsSynchronized;

        public bool IsReadOnly => false;

        /// <summary> Определяет, имеет ли список фиксированный размер. </summary>
        bool IList.IsFixedSize => ((IList)_items).IsFixedSize;

        public int IndexOf(IAcadObject item)
        {
            return _items.IndexOf(item);
        }

        public void Insert(int index, IAcadObject item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // Insert rejects null, unlike Add, which ignores it.
            item.ContentList.Parent = Owner;
            _items.Insert(index, item);
        }

        /// <summary> Удаляет элемент по индексу. </summary>
        public void RemoveAt(int index)
        {
            _items[index].ContentList.Parent = null;
            _items.RemoveAt(index);
        }

        object IList.this[int index]
        {
            get => ((IList)_items)[index];
            // Index setters replace the entry without updating parent links on either item.
            set => ((IList)_items)[index] = value;
        }

        /// <summary> Получает или устанавливает объект по указанному индексу. </summary>
        public IAcadObject this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        private IAcadObject Owner { get; }
    }
}
