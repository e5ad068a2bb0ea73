using System.Collections.Generic;

namespace Prisarix.Platform.EmptyCollections
{
    public struct MagicList<T>
    {
        /// <summary>
        /// Stays null until the first Add or Insert. Because this is a struct, copies made before
        /// that point are independent. Copies made afterwards share the same list.
        /// </summary>
        private List<T> _realList;

        public void Add(T item)
        {
            EnsureCreateRealList();
            _realList.Add(item);
        }

        private void EnsureCreateRealList()
        {
            if (_realList == null)
            {
                _realList = new List<T>();
            }
        }

        /// <summary>
        /// Reports 0 while no list exists, without creating one.
        /// </summary>
        public int Count => _realList?.Count ?? 0;

        public List<T>.Enumerator GetEnumerator()
        {
            if (_realList == null)
            {
                // The shared empty list is borrowed here, so enumerating an unused instance
                // allocates nothing of its own.
                return EmptyList<T>.Instance.GetEnumerator();
            }

            return _realList.GetEnumerator();
        }

        public void Insert(int i, T item)
        {
            EnsureCreateRealList();
            _realList.Insert(i, item);
        }

        /// <summary>
        /// Returns the inner list itself rather than a copy. While nothing has been added, it
        /// returns the shared EmptyList instance instead.
        /// </summary>
        public List<T> ToList()
        {
            return _realList ?? EmptyList<T>.Instance;
        }
    }
}
