using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Live view of the elements of a source list that are of the kind K. The view keeps no
	/// elements of its own: reading goes through the source, and adding, inserting or removing
	/// changes the source, so the view and the source never part.
	/// </summary>
	/// <typeparam name="T">Element type of the source list.</typeparam>
	/// <typeparam name="K">The kind of the elements the view shows.</typeparam>
	[Serializable]
	public class ItemSubCollection<T, K> : IItemCollection<K> where T : class, IItem where K : class, IItem
	{
		private readonly ItemList<T> _source;

		/// <summary>
		/// Makes a view over <paramref name="source"/>.
		/// </summary>
		/// <param name="source">The list whose K elements are shown.</param>
		public ItemSubCollection(ItemList<T> source)
		{
			_source = source ?? throw new ArgumentNullException(nameof(source));
			_source.CollectionChanged += SourceCollectionChanged;
		}

		/// <summary>
		/// The K elements of the source, in the source's order.
		/// </summary>
		private IEnumerable<K> Items => _source.OfType<K>();

		#region Доступ к элементам

		public int Count => Items.Count();

		public bool IsReadOnly => false;

		public K this[int index]
		{
			get => Items.ElementAt(index);
			set => _source[SourceIndex(index)] = ToSource(value);
		}

		/// <summary>
		/// Первый элемент с указанным именем или null.
		/// </summary>
		public K this[string name] => Items.FirstOrDefault(item => item.Name == name);

		public int IndexOf(K item)
		{
			var index = 0;
			foreach (var element in Items)
			{
				if (Equals(element, item))
				{
					return index;
				}

				index++;
			}

			return -1;
		}

		public bool Contains(K item) => IndexOf(item) >= 0;

		public void CopyTo(K[] array, int arrayIndex) => Items.ToList().CopyTo(array, arrayIndex);

		public IEnumerator<K> GetEnumerator() => Items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		#endregion

		#region Изменение

		/// <summary>
		/// Adds the element at the end of the source.
		/// </summary>
		public void Add(K item) => _source.Add(ToSource(item));

		/// <summary>
		/// Inserts the element into the source before the element that has <paramref name="index"/>
		/// in the view; an index equal to <see cref="Count"/> inserts after the last element of the
		/// view.
		/// </summary>
		public void Insert(int index, K item)
		{
			var count = Count;
			if (index < 0 || index > count)
			{
				throw new ArgumentOutOfRangeException(nameof(index));
			}

			var sourceIndex = index == count
				? (count == 0 ? _source.Count : SourceIndex(count - 1) + 1)
				: SourceIndex(index);
			_source.Insert(sourceIndex, ToSource(item));
		}

		public bool Remove(K item) => item is T element && _source.Remove(element);

		public void RemoveAt(int index) => _source.RemoveAt(SourceIndex(index));

		/// <summary>
		/// Удаляет все элементы вида K, удовлетворяющие условию; другие элементы источника остаются.
		/// </summary>
		public void Remove(Func<K, bool> predicate)
		{
			_source.Remove((T item) => item is K element && predicate(element));
		}

		/// <summary>
		/// Removes the K elements from the source; its other elements stay.
		/// </summary>
		public void Clear()
		{
			_source.Remove((T item) => item is K);
		}

		#endregion

		#region Групповое изменение

		public void BeginUpdate() => _source.BeginUpdate();

		public void EndUpdate() => _source.EndUpdate();

		#endregion

		#region События

		[field: NonSerialized]
		public event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

		[field: NonSerialized]
		private NotifyCollectionChangedEventHandler _notifyCollectionChanged;

		event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
		{
			add => _notifyCollectionChanged += value;
			remove => _notifyCollectionChanged -= value;
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Events are not serialized, so the view listens to its source again.
			_source.CollectionChanged += SourceCollectionChanged;
		}

		/// <summary>
		/// Passes on the changes that concern the view: those of a K element and those of the whole
		/// list (clear, refresh). The index is the element's position in the view, -1 when it is no
		/// longer there.
		/// </summary>
		private void SourceCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			if (e.Element != null && !(e.Element is K))
			{
				return;
			}

			var index = e.Element is K element ? IndexOf(element) : -1;
			CollectionChanged?.Invoke(this, new ItemCollectionChangeEventArgs(e.Action, e.Element, index));
			// Positions in the view are not kept apart for the plain notification, so it says the
			// view is to be read again.
			_notifyCollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
		}

		#endregion

		/// <summary>
		/// Position in the source of the element that has <paramref name="index"/> in the view.
		/// </summary>
		private int SourceIndex(int index)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(index));
			}

			var viewIndex = 0;
			for (var i = 0; i < _source.Count; i++)
			{
				if (_source[i] is K && viewIndex++ == index)
				{
					return i;
				}
			}

			throw new ArgumentOutOfRangeException(nameof(index));
		}

		private static T ToSource(K item)
		{
			return item as T ?? throw new ArgumentException($"The element is not a {typeof(T).Name}.", nameof(item));
		}
	}
}
