/*
 * IAcadObject list that raises CollectionChanged and PropertyChanged notifications around an inner
 * AcadObjectCollection created for the owner. Add, Insert, Remove, RemoveAt and Clear change
 * Items, then raise Count, Item[] and a matching collection event. Between BeginUpdate and
 * EndUpdate these notifications are held back. A recorded collection change then becomes a single
 * Reset when the outermost EndUpdate runs. SetData relies on this batching to reconcile the list
 * with a new ordered sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.Emit.PropertySerializers;

namespace Prisarix.Acad
{
	public sealed class ObservableCollectionAcadObject
		: INotifyCollectionChanged,
		  INotifyPropertyChanged,
		  IInnerCollectionProvider,
		  IList<IAcadObject>,
		  IList
	{
		private AcadObjectCollection Items { get; }
		private IAcadObject Owner { get; set; }

		public ObservableCollectionAcadObject(IAcadObject owner)
			=> Items = new AcadObjectCollection(owner);

		/// <summary>
		/// Синхронизирует коллекцию.
		/// </summary>
		/// <param name="newData">Новые данные.</param>
		public void SetData(List<IAcadObject> newData)
		{
			try
			{
				BeginUpdate();
				// Items missing from newData are removed first, from a separate list, so the inner
				// collection is not modified while it is being iterated.
				var objectsInMasterForRemove = Where(child => !newData.Contains(child)).ToList();
				foreach (var item in objectsInMasterForRemove)
					Remove(item);

				// Each position i is then made to hold newData[i], either by moving an existing
				// item or by inserting a new one. Example: [A,B,C] with newData [C,A,D]. B is
				// removed, giving [A,C]. C moves from 1 to 0, giving [C,A]. A already sits at 1. D
				// is inserted at 2.
				for (var i = 0; i < newData.Count; ++i)
				{
					var indexOfObj = IndexOf(newData[i]);
					if (indexOfObj == i)
						continue;

					if (indexOfObj < 0)
						Insert(i, newData[i]);
					else
						MoveItem(indexOfObj, i);
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		public void BeginUpdate()
			=> _suppressEvent++;

		public void EndUpdate()
		{
			// An unmatched EndUpdate is ignored instead of driving the counter negative.
			if (_suppressEvent is 0)
				return;

			_suppressEvent--;
			// Only the outermost EndUpdate raises, and only if a collection change was recorded
			// during the batch. Property changes suppressed during the batch are dropped, not
			// replayed.
			if (!_raiseCollectionChangedEvent || _suppressEvent != 0)
				return;

			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			_raiseCollectionChangedEvent = false;
		}

		/// <summary>
		/// Raises a single Reset, not per-item events, and no Count or Item[] property change.
		/// </summary>
		public void AddRange(IEnumerable<IAcadObject> collection)
		{
			foreach (var item in collection)
				Items.Add(item);

			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public void RemoveRange(IEnumerable<IAcadObject> collection)
		{
			foreach (var item in collection)
				Items.Remove(item);

			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Neither raises events nor marks the batch, so a later EndUpdate will not report these
		/// changes.
		/// </summary>
		public void AddRangeWithoutEvents(IEnumerable<IAcadObject> collection)
		{
			foreach (var item in collection)
				Items.Add(item);
		}

		public void RemoveRangeWithoutEvents(IEnumerable<IAcadObject> collection)
		{
			foreach (var item in collection)
				Items.Remove(item);
		}

		public void RemoveItemWithoutEvents(IAcadObject item) => Items.Remove(item);

		/// <summary>
		/// Returns a new list, so callers such as SetData can change this collection while walking
		/// the result.
		/// </summary>
		public List<IAcadObject> Where(Func<IAcadObject, bool> predicate)
		{
			var set = new List<IAcadObject>();
			foreach (var acadObject in Items)
				if (predicate.Invoke(acadObject))
					set.Add(acadObject);

			return set;
		}

		public bool Any() => Count > 0;

		public bool Any(Func<IAcadObject, bool> predicate)
		{
			foreach (var acadObject in Items)
				if (predicate.Invoke(acadObject))
					return true;

			return false;
		}

		/// <summary>
		/// Depth of nested BeginUpdate calls; notifications are suppressed while it is above zero.
		/// </summary>
		private int _suppressEvent;
		/// <summary>
		/// Set when a collection change was suppressed, so EndUpdate knows to raise Reset.
		/// </summary>
		private bool _raiseCollectionChangedEvent;
		private readonly SimpleMonitor _monitor = new SimpleMonitor();

		/// <summary>
		/// Built from RemoveAt and Insert, which raise their own Remove and Add notifications
		/// before the Move event. Outside a batch, a listener therefore sees three events for one
		/// move.
		/// </summary>
		private void MoveItem(int oldIndex, int newIndex)
		{
			CheckReentrancy();

			var removedItem = this[oldIndex];

			RemoveAt(oldIndex);
			Insert(newIndex, removedItem);

			OnPropertyChanged("Item[]");
			OnCollectionChanged(NotifyCollectionChangedAction.Move, removedItem, newIndex, oldIndex);
		}

		private void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (_suppressEvent != 0)
				return;

			PropertyChanged?.Invoke(this, e);
		}

		/// <summary>
		/// While updates are suppressed the change is only recorded. Otherwise handlers run inside
		/// BlockReentrancy so that a nested move can detect it.
		/// </summary>
		private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (_suppressEvent == 0)
			{
				var collectionChanged = CollectionChanged;
				if (collectionChanged is null)
					return;

				using (BlockReentrancy())
					collectionChanged(this, e);
			}
			else
				_raiseCollectionChangedEvent = true;
		}

		private IDisposable BlockReentrancy()
		{
			_monitor.Enter();
			return _monitor;
		}

		private void CheckReentrancy()
		{
			// As in ObservableCollection<T>, a change from inside a handler is rejected only when
			// more than one handler is subscribed. Only MoveItem performs this check.
			if (_monitor.Busy && CollectionChanged != null && CollectionChanged.GetInvocationList().Length > 1)
				throw new InvalidOperationException();
		}

		private void OnCollectionChanged(
			NotifyCollectionChangedAction action,
			object item,
			int index,
			int oldIndex
		)
			=> OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));

		public void OnCollectionReset()
			=> OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

		private void OnPropertyChanged(string propertyName)
			=> OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

		private class SimpleMonitor : IDisposable
		{
			private int _busyCount;

			public bool Busy => _busyCount > 0;

			public void Enter() => ++_busyCount;

			public void Dispose() => --_busyCount;
		}

		#region Implementation of INotifyPropertyChanged

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			add => PropertyChanged += value;
			remove => PropertyChanged -= value;
		}

		private event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Implementation of INotifyCollectionChanged

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion

		#region Implementation of IInnerCollectionProvider

		/// <summary>
		/// Exposes the inner collection itself; changes made through it raise no notifications.
		/// </summary>
		IList IInnerCollectionProvider.InnerCollection => Items;

		#endregion

		#region Implementation of IList<IAcadObject>

		public IAcadObject Parent { get; set; }

		IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();

		IEnumerator<IAcadObject> IEnumerable<IAcadObject>.GetEnumerator() => Items.GetEnumerator();

		public List<IAcadObject>.Enumerator GetEnumerator() => Items.GetEnumerator();

		public void Add(IAcadObject item)
		{
			Items.Add(item);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
		}

		public int Add(object value)
		{
			var index = ((IList)Items).Add(value);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value));

			return index;
		}

		public bool Contains(object value) => ((IList)Items).Contains(value);

		public void Clear()
		{
			Items.Clear();

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public int IndexOf(object value) => ((IList)Items).IndexOf(value);

		public void Insert(int index, object value)
		{
			((IList)Items).Insert(index, value);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value, index));
		}

		public void Remove(object value)
		{
			((IList)Items).Remove(value);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(
				new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, value));
		}

		/// <summary>
		/// The setter casts, so a value that is not an IAcadObject throws InvalidCastException.
		/// Like the typed indexer, it raises no events.
		/// </summary>
		object IList.this[int index]
		{
			get => Items[index];
			set => Items[index] = (IAcadObject)value;
		}

		bool IList.IsReadOnly => Items.IsReadOnly;

		public bool IsFixedSize => ((IList)Items).IsFixedSize;

		public bool Contains(IAcadObject item) => Items.Contains(item);

		public void CopyTo(IAcadObject[] array, int arrayIndex) => Items.CopyTo(array, arrayIndex);

		public bool Remove(IAcadObject item)
		{
			var result = Items.Remove(item);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(
				new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));

			return result;
		}

		public void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);

		public int Count => Items.Count;

		public object SyncRoot => ((ICollection)Items).SyncRoot;

		public bool IsSynchronized => ((ICollection)Items).IsSynchronized;

		bool ICollection<IAcadObject>.IsReadOnly => Items.IsReadOnly;

		public int IndexOf(IAcadObject item) => Items.IndexOf(item);

		public void Insert(int index, IAcadObject item)
		{
			Items.Insert(index, item);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
		}

		/// <summary>
		/// The item is read before removal so the Remove event can carry both the item and its
		/// index.
		/// </summary>
		public void RemoveAt(int index)
		{
			var item = this[index];
			Items.RemoveAt(index);

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(
				new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
		}

		public IAcadObject this[int index]
		{
			get => Items[index];
			set => Items[index] = value;
		}

		#endregion
	}
}
