/*
 * Narrows weak PropertyChanged delivery to the listeners that registered for the changed property.
 * A lock-guarded table maps each source and property name to the set of listener keys registered
 * for it, while the CwWeakEventManager base holds the actual registrations. AddListener and
 * RemoveListener update the table first and the base second. FilterListeners receives the base's
 * alive listeners for each event and keeps only those found in the matching sets. OnClean prunes
 * entries and may rebuild the table to shrink it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Platform.WeakEventManager
{
	public sealed class CwPropertyChangedEventManager : CwWeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs, ICwWeakEventListener>
	{
		/// <summary>
		/// A listener registered under an empty property name sits in the entry for the empty-name
		/// key, and FilterListeners lets it hear every property of that source.
		/// </summary>
		private Dictionary<PropertyReferenceKey<INotifyPropertyChanged>, HashSet<ReferenceKey<ICwWeakEventListener>>> _propertyTable =
			new Dictionary<PropertyReferenceKey<INotifyPropertyChanged>, HashSet<ReferenceKey<ICwWeakEventListener>>>( );

		/// <summary>
		/// Counts the entries added since the table was last built, not the current entry count;
		/// removals never lower it, so its gap to Count shows how many entries were dropped.
		/// </summary>
		private          Int32       _capacity;
		private readonly List<ICwWeakEventListener> _emptyList     = new List<ICwWeakEventListener>( );
		private readonly Object                     _propertyTableLock = new Object( );

		protected override void StartListening(INotifyPropertyChanged source)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			source.PropertyChanged += PropertyChanged;
		}

		protected override void StopListening(INotifyPropertyChanged source)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			source.PropertyChanged -= PropertyChanged;
		}

		private void PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			DeliverEvent(sender, e);
		}

		/// <summary>
		/// Counts every key in the entry's set, including any whose Source is null but not yet
		/// pruned by OnClean; returns 0 when the source and property have no entry.
		/// </summary>
		public static Int32 GetListenerCountForProperty(INotifyPropertyChanged sender, String property)
		{
			Guard.ThrowIf.Argument.IsNull(property, nameof( property ));
			Guard.ThrowIf.Argument.IsNull(sender, nameof( sender ));
			var manager = GetEventManager<CwPropertyChangedEventManager>( );
			lock (manager._propertyTableLock) {
				if (manager._propertyTable.TryGetValue(new PropertyReferenceKey<INotifyPropertyChanged>(sender, property), out var listeners)) {
					Guard.ThrowIf.Variable.IsNull(listeners);

					return listeners.Count;
				}
			}

			return 0;
		}


		public static void AddListener(INotifyPropertyChanged source, ICwWeakEventListener listener, String propertyName)
		{
			Guard.ThrowIf.Argument.IsNull(propertyName, nameof( propertyName ));
			Guard.ThrowIf.Argument.IsNull(listener, nameof( listener ));
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			GetEventManager<CwPropertyChangedEventManager>( ).PrivateAddListener(source, listener, propertyName);
		}

		private void PrivateAddListener(INotifyPropertyChanged source, ICwWeakEventListener listener, String propertyName)
		{
			lock (_propertyTableLock) {
				var       propertyReferenceKey = new PropertyReferenceKey<INotifyPropertyChanged>(source, propertyName);
				HashSet<ReferenceKey<ICwWeakEventListener>> propertyListeners;
				// The first listener for a source and property creates the entry and bumps
				// _capacity.
				if (!_propertyTable.TryGetValue(propertyReferenceKey, out propertyListeners)) {
					propertyListeners = new HashSet<ReferenceKey<ICwWeakEventListener>>( );
					_propertyTable.Add(propertyReferenceKey, propertyListeners);
					_capacity++;
				}

				var listenerReferenceKey = new ReferenceKey<ICwWeakEventListener>(listener);
				Guard.ThrowIf.Variable.IsNull(propertyListeners);
				// A repeat registration for the same property returns here, before
				// ProtectedAddListener, so it adds nothing to the base either.
				if (propertyListeners.Contains(listenerReferenceKey)) {
					return;
				}

				propertyListeners.Add(listenerReferenceKey);
			}

			ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(INotifyPropertyChanged source, ICwWeakEventListener listener, String propertyName)
		{
			GetEventManager<CwPropertyChangedEventManager>( ).PrivateRemoveListener(source, listener, propertyName);
		}

		private void PrivateRemoveListener(INotifyPropertyChanged source, ICwWeakEventListener listener, String propertyName)
		{
			// Unlike AddListener, null arguments return quietly here instead of throwing.
			if ((source == null) || (listener == null)) {
				return;
			}

			lock (_propertyTableLock) {
				var       propertyReferenceKey = new PropertyReferenceKey<INotifyPropertyChanged>(source, propertyName);
				HashSet<ReferenceKey<ICwWeakEventListener>> propertyListeners;
				if (!_propertyTable.TryGetValue(propertyReferenceKey, out propertyListeners)) {
					return;
				}

				var listenerReferenceKey = new ReferenceKey<ICwWeakEventListener>(listener);
				Guard.ThrowIf.Variable.IsNull(propertyListeners);
				if (propertyListeners.Contains(listenerReferenceKey)) {
					// An emptied set stays in the table; CleanSenders drops entries only once
					// their Source is null.
					propertyListeners.Remove(listenerReferenceKey);
				}
			}

			// Reached even when the listener was not in the set, provided the entry itself exists.
			ProtectedRemoveListener(source, listener);
		}

		protected override List<ICwWeakEventListener> FilterListeners(INotifyPropertyChanged source, List<ICwWeakEventListener> aliveListeners, PropertyChangedEventArgs args)
		{
			Guard.ThrowIf.Argument.IsNull(aliveListeners, nameof( aliveListeners ));
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			// A null or empty property name means all properties changed, so every listener
			// subscribed to any property of the source is notified.
			var propertyName = args.PropertyName ?? String.Empty;
			var result       = new List<ICwWeakEventListener>( );
			if (propertyName.Length == 0) {
				lock (_propertyTableLock) {
					// The source's listener sets are gathered once, not once a listener.
					var sourceListeners = _propertyTable.Where(pair => ReferenceEquals(pair.Key.Source, source)).Select(pair => pair.Value).ToList();
					foreach (var listener in aliveListeners) {
						var listenerKey = new ReferenceKey<ICwWeakEventListener>(listener);
						if (sourceListeners.Any(listeners => listeners.Contains(listenerKey))) {
							result.Add(listener);
						}
					}
				}

				return result;
			}

			lock (_propertyTableLock) {
				var specificPropertyKey = new PropertyReferenceKey<INotifyPropertyChanged>(source, propertyName);
				// Listeners under the empty-name key match any named change. A listener registered
				// for "Name" gets a "Name" event through the specific set, but misses an "Age"
				// event unless it is also in the empty-name set.
				var generalPropertyKey  = new PropertyReferenceKey<INotifyPropertyChanged>(source, String.Empty);
				var specificExists      = _propertyTable.TryGetValue(specificPropertyKey, out var specificListeners);
				var generalExists       = _propertyTable.TryGetValue(generalPropertyKey, out var generalListeners);
				if (!specificExists && !generalExists) {
					// The shared _emptyList is returned here instead of a new list.
					return _emptyList;
				}

				foreach (var listener in aliveListeners) {
					var listenerKey = new ReferenceKey<ICwWeakEventListener>(listener);
					// A listener that is in both sets is added only once, through this branch.
					if (specificExists && specificListeners.Contains(listenerKey)) {
						result.Add(listener);
					}
					else if (generalExists && generalListeners.Contains(listenerKey)) {
						result.Add(listener);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Senders are pruned before listeners so that the sets of dropped entries are not scanned,
		/// and the rebuild runs last so it copies only what survived.
		/// </summary>
		protected override void OnClean()
		{
			lock (_propertyTableLock) {
				CleanSenders( );
				CleanListeners( );
				RecoverDictionary( );
			}
		}

		private void CleanListeners()
		{
			foreach (var listenerReferenceKeys in _propertyTable.Values) {
				Guard.ThrowIf.Variable.IsNull(listenerReferenceKeys);
				var aliveListenerReferenceKeys = GetAliveListenerReferenceKeys(listenerReferenceKeys);
				// The set is rewritten in place only when some key was dropped; keeping the same
				// HashSet instance leaves the value the dictionary holds unchanged.
				if (aliveListenerReferenceKeys.Count != listenerReferenceKeys.Count) {
					listenerReferenceKeys.Clear( );
					listenerReferenceKeys.AddRange(aliveListenerReferenceKeys);
				}
			}
		}

		private void CleanSenders()
		{
			var keysOfKeysToRemove = new List<PropertyReferenceKey<INotifyPropertyChanged>>( );
			// Keys are collected first and removed afterwards, because a dictionary cannot be
			// changed while its key collection is being enumerated.
			foreach (var keyOfKeys in _propertyTable.Keys) {
				if (keyOfKeys.Source == null) {
					keysOfKeysToRemove.Add(keyOfKeys);
				}
			}

			foreach (var keyOfKeys in keysOfKeysToRemove) {
				_propertyTable.Remove(keyOfKeys);
			}
		}

		private void RecoverDictionary()
		{
			// Rebuilds when more than half of the entries ever added are gone and _capacity also
			// exceeds MinCapacityToRecovery. With _capacity 1000 and 300 entries left, 1000 > 600,
			// so a copy holding the 300 entries replaces the table and _capacity becomes 300.
			if ((_capacity > _propertyTable.Count * 2) && (_capacity > MinCapacityToRecovery)) {
				var oldTable = _propertyTable;
				//原字典中的大数据量ItemRemoved时不会释放内存，因此新建一个小字典
				_propertyTable = new Dictionary<PropertyReferenceKey<INotifyPropertyChanged>, HashSet<ReferenceKey<ICwWeakEventListener>>>(oldTable);
				_capacity      = _propertyTable.Count;
			}

			//字典中的大数据量key.Remove后不会释放内存
		}


		private HashSet<ReferenceKey<ICwWeakEventListener>> GetAliveListenerReferenceKeys(HashSet<ReferenceKey<ICwWeakEventListener>> listenerReferenceKeys)
		{
			var result = new HashSet<ReferenceKey<ICwWeakEventListener>>( );
			foreach (var key in listenerReferenceKeys) {
				if (key.Source != null) {
					result.Add(key);
				}
			}

			return result;
		}

		public static Int32 GetPropertyTableCount()
		{
			var manager = GetEventManager<CwPropertyChangedEventManager>( );
			return manager._propertyTable.Count;
		}

		public static void ClearPropertyTable()
		{
			var manager = GetEventManager<CwPropertyChangedEventManager>( );
			// Replaces the table and zeroes _capacity; registrations held by the base class are
			// not touched.
			manager._propertyTable = new Dictionary<PropertyReferenceKey<INotifyPropertyChanged>, HashSet<ReferenceKey<ICwWeakEventListener>>>( );
			manager._capacity      = 0;
		}
	}
}
