using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Список элементов дерева, сообщающий о своих изменениях.
	/// </summary>
	/// <typeparam name="T">Тип элемента списка</typeparam>
	[Serializable]
	public class ItemList<T> : ItemListBase<T>, IItemCollection<T> where T : class, IItem
	{
		/// <summary>
		/// Элементы списка.
		/// </summary>
		protected readonly List<T> _children = new List<T>();

		/// <summary>
		/// Depth of nested BeginUpdate calls; notifications are held while it is above zero.
		/// </summary>
		[NonSerialized]
		private int _updateCount;

		/// <summary>
		/// Set when the list changed while notifications were held, so EndUpdate reports a refresh.
		/// </summary>
		[NonSerialized]
		private bool _changedDuringUpdate;

		#region Доступ к элементам

		public int Count => _children.Count;

		public bool IsReadOnly => false;

		public T this[int index]
		{
			get => _children[index];
			set
			{
				var oldItem = _children[index];
				if (ReferenceEquals(oldItem, value))
				{
					return;
				}

				_children[index] = value;
				OnCollectionChanged(ItemCollectionChangeAction.Replace, value, index, oldItem);
			}
		}

		/// <summary>
		/// Первый элемент с указанным именем или null.
		/// </summary>
		public T this[string name] => _children.FirstOrDefault(item => item != null && item.Name == name);

		public int IndexOf(T item) => _children.IndexOf(item);

		public bool Contains(T item) => _children.Contains(item);

		public void CopyTo(T[] array, int arrayIndex) => _children.CopyTo(array, arrayIndex);

		public T[] ToArray() => _children.ToArray();

		public override IEnumerator<T> GetEnumerator() => _children.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _children.GetEnumerator();

		#endregion

		#region Изменение

		public virtual void Add(T item)
		{
			_children.Add(item);
			OnCollectionChanged(ItemCollectionChangeAction.Add, item, _children.Count - 1);
		}

		public virtual void Insert(int index, T item)
		{
			_children.Insert(index, item);
			OnCollectionChanged(ItemCollectionChangeAction.Insert, item, index);
		}

		public override bool Remove(T item)
		{
			var index = _children.IndexOf(item);
			if (index < 0)
			{
				return false;
			}

			_children.RemoveAt(index);
			OnCollectionChanged(ItemCollectionChangeAction.Remove, item, index);
			return true;
		}

		/// <summary>
		/// Goes through the virtual Remove, so derived lists also unlink the removed item.
		/// </summary>
		public void RemoveAt(int index)
		{
			Remove(_children[index]);
		}

		/// <summary>
		/// Удаляет все элементы, удовлетворяющие условию.
		/// </summary>
		public void Remove(Func<T, bool> predicate)
		{
			// A snapshot is taken first, so the predicate sees every item once even as the list
			// shrinks.
			foreach (var item in _children.Where(predicate).ToList())
			{
				Remove(item);
			}
		}

		/// <summary>
		/// Each item goes through OnChildBeforeRemove before the list is emptied; one Clear
		/// notification is raised for the whole list.
		/// </summary>
		public virtual void Clear()
		{
			foreach (var item in _children.ToList())
			{
				OnChildBeforeRemove(item);
			}

			_children.Clear();
			OnCollectionChanged(ItemCollectionChangeAction.Clear, null, -1);
		}

		/// <summary>
		/// Вызывается перед удалением элемента из списка.
		/// </summary>
		protected virtual void OnChildBeforeRemove(T item)
		{
		}

		#endregion

		#region Групповое изменение

		public void BeginUpdate()
		{
			_updateCount++;
		}

		public void EndUpdate()
		{
			if (_updateCount == 0)
			{
				return;
			}

			_updateCount--;
			if (_updateCount == 0 && _changedDuringUpdate)
			{
				_changedDuringUpdate = false;
				OnCollectionChanged(ItemCollectionChangeAction.Refresh, null, -1);
			}
		}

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

		private void OnCollectionChanged(ItemCollectionChangeAction action, T item, int index, T oldItem = null)
		{
			if (_updateCount > 0)
			{
				_changedDuringUpdate = true;
				return;
			}

			CollectionChanged?.Invoke(this, new ItemCollectionChangeEventArgs(action, item, index));

			if (_notifyCollectionChanged != null)
			{
				_notifyCollectionChanged(this, ToNotifyArgs(action, item, index, oldItem));
			}

			if (action != ItemCollectionChangeAction.Replace)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
			}
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
		}

		private static NotifyCollectionChangedEventArgs ToNotifyArgs(ItemCollectionChangeAction action, T item, int index, T oldItem)
		{
			switch (action)
			{
				case ItemCollectionChangeAction.Add:
				case ItemCollectionChangeAction.Insert:
					return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index);
				case ItemCollectionChangeAction.Remove:
					return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index);
				case ItemCollectionChangeAction.Replace:
					return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index);
				default:
					return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
			}
		}

		#endregion
	}
}
