/*
 * Keeps a most-recent-first list of at most ten configuration entries of type T. The list is
 * observable, so menus bound to it update as entries are added, moved or removed.
 */
using System.Linq;
using Prisarix.Extensions;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Prisarix.Acad.FloatingPropertyPage
{
    public class LastUsedOptions<T> where T : LastSelectedMenuItem, new()
    {
        private const int MaxCachedOptionsCount = 10;

        public ObservableCollection<T> LastUsedOptionsItems { get; } = new ObservableCollection<T>();

        public void ClearData()
        {
            LastUsedOptionsItems.Clear();
        }

        /// <summary>
        /// The callback fills a fresh T. If all public properties match an existing entry, that
        /// entry moves to the front instead of a new one being added. Example: with ten entries, a
        /// new one is inserted at index 0, the count becomes 11, and the entry at the end is
        /// dropped.
        /// </summary>
        public void AddData(System.Action<T> setLastUsed)
        {
            var lastData = new T();

            setLastUsed(lastData);

            var existItem = LastUsedOptionsItems.FirstOrDefault(item => IsEquals(lastData, item));

            if (existItem == null)
            {
                LastUsedOptionsItems.Insert(0, lastData);
            }
            else
            {
                var idx = LastUsedOptionsItems.IndexOf(existItem);

                if (idx != -1)
                    LastUsedOptionsItems.Move(idx, 0);
            }

            if (LastUsedOptionsItems.Count > MaxCachedOptionsCount)
                LastUsedOptionsItems.Remove(LastUsedOptionsItems.Last());
        }

        public void RemoveData(T lastUsedCanalOptionsItem)
        {
            LastUsedOptionsItems.Remove(lastUsedCanalOptionsItem);
        }

        /// <summary>
        /// Compares every public instance property of T, including properties added by derived
        /// types and ToolTip.
        /// </summary>
        private bool IsEquals(T item1, T item2)
        {
            return typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public).All(propertyInfo =>
                IsPropertyValueEquals(propertyInfo.GetValue(item1, null),
                    propertyInfo.GetValue(item2, null)));
        }

        /// <summary>
        /// Two nulls match. Two enumerables, strings included, are compared as collections.
        /// Otherwise Equals decides.
        /// </summary>
        protected virtual bool IsPropertyValueEquals(object value1, object value2)
        {
            if (value1 == null && value2 == null)
                return true;

            if (value1 is IEnumerable fEnum
                && value2 is IEnumerable sEnum)
            {
                return fEnum.EqualsCollection(sEnum);
            }

            return value1 != null && value2 != null && value1.Equals(value2);
        }
    }
}
