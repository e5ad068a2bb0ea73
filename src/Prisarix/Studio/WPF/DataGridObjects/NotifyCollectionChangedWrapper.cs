/*
 * Wraps an IList and raises CollectionChanged after each change made through the wrapper, so bound
 * WPF views can refresh. Reads and enumeration pass straight to the inner list. Changes made
 * directly on List raise no event, so all edits should go through the wrapper.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    public class NotifyCollectionChangedWrapper : IList, INotifyCollectionChanged
    {

        #region Members
        /// <summary>
        /// This is the inner list. It is shared with whoever supplied it, not copied.
        /// </summary>
        public IList List { get; }
        #endregion

        #region Events
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        #region Methods
        public void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
        #endregion

        #region Constructors
        public NotifyCollectionChangedWrapper(IList list) { List = list; }
        #endregion

        #region Implementation of IList
        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            List.CopyTo(array, index);
        }

        public int Count => List.Count;

        public object SyncRoot => List.SyncRoot;

        public bool IsSynchronized => List.IsSynchronized;

        public int Add(object value)
        {
            int result = List.Add(value);
            // The event fires only after the inner Add returns; if the inner list throws, no
            // notification is raised. The Add event carries the item but no index.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value));
            return result;
        }

        public bool Contains(object value)
        {
            return List.Contains(value);
        }

        public void Clear()
        {
            List.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public int IndexOf(object value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, object value)
        {
            List.Insert(index, value);
            // An insertion is reported as a plain Add with the item only, without the position it
            // went to.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value));
        }

        public void Remove(object value)
        {
            List.Remove(value);
            // Remove reports a Reset, so listeners reload the whole list. The Reset is raised even
            // when the value was not in the list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void RemoveAt(int index)
        {
            // The item is read before removal so the Remove event can carry it. An index out of
            // range throws here, before the list changes.
            object item = List[index];
            List.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
        }

        public object this[int index]
        {
            get { return List[index]; }
            set
            {
                // The old value is captured first so the Replace event can carry the new item, the
                // old item and the index.
                object temp = List[index];
                List[index] = value;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, temp, index));
            }
        }

        public bool IsReadOnly => List.IsReadOnly;

        public bool IsFixedSize => List.IsFixedSize;
        #endregion
    }
}
