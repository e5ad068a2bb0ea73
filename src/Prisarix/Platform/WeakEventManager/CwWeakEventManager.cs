/*
 * Keeps, for each event source, a list of weak references to listeners, so neither side is kept
 * alive by the manager. The first listener added for a source calls StartListening, which hooks
 * DeliverEvent onto the source. Removing the last listener calls StopListening. DeliverEvent takes
 * a snapshot of the live listeners under the lock, passes it through FilterListeners, and then
 * calls each listener outside the lock. Cleanup is lazy: _cleanChecker weakly holds a throwaway
 * object, and once a garbage collection has reclaimed it, the next add or remove purges dead
 * sources and listeners. Each concrete manager type is a singleton stored in the shared Managers
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Prisarix.Platform.WeakEventManager
{
  /// <summary>
  /// Произвольный менеджер слабых событий
  /// </summary>
  /// <typeparam name="TSender">Тип источника событий</typeparam>
  /// <typeparam name="TEventArgs">Тип данных события</typeparam>
  /// <typeparam name="TListener">Подписчик на события. Обычно используется {tt}ICwWeakEventListener{/tt}</typeparam>
  public class CwWeakEventManager<TSender, TEventArgs, TListener>
    :CwWeakEventManagerBase
    where TSender : class
    where TEventArgs : EventArgs
    where TListener: class, ICwWeakEventListener
  {
    /// <summary>
    /// Делегат для добавления или удаления событий вручную
    /// </summary>
    public delegate void AddRemoveHandler([NotNull] TSender sender, [NotNull] EventHandler<TEventArgs> e);

    /// <summary>
    /// True when TListener implements IWeakEventTemporaryListener or is a type
    /// IWeakEventTemporaryListener converts to. Only in that case are listeners of collected
    /// sources sent OnRemoveDeadListener by CleanSenders.
    /// </summary>
    private readonly bool _isWeakEventTemporaryListener;

    protected CwWeakEventManager()
    {
      _isWeakEventTemporaryListener = typeof (IWeakEventTemporaryListener).IsAssignableFrom(typeof (TListener)) ||
                                      typeof (TListener).IsAssignableFrom(typeof (IWeakEventTemporaryListener));
    }

    /// <summary>
    /// Set only when GetEventManager first creates the instance. Delegates passed on later calls
    /// are ignored because the cached manager is returned.
    /// </summary>
    private AddRemoveHandler _add;
    private AddRemoveHandler _remove;

    /// <summary>
    /// Keys compare by source identity and hold the source weakly. Each list may contain dead
    /// references until the next clean.
    /// </summary>
    private Dictionary<ReferenceKey<TSender>, List<WeakReference<ICwWeakEventListener>>> _dictionary =
      new Dictionary<ReferenceKey<TSender>, List<WeakReference<ICwWeakEventListener>>>();

    /// <summary>
    /// Counts sources added since the last rebuild or clear. It is not decremented on removal, so
    /// it can exceed the dictionary size, and RecoverDictionary uses that gap to decide on a
    /// rebuild.
    /// </summary>
    private int _capacity;
    /// <summary>
    /// Acts as a garbage collection sentinel: IsAlive turns false after a collection reclaims the
    /// object, and that triggers Clean.
    /// </summary>
    private WeakReference _cleanChecker = new WeakReference(new object());
    private readonly object _lockObject = new object();
    [PublicAPI] protected const int MinCapacityToRecovery = 1000;
    public int Capacity => _capacity;
    [PublicAPI]
    protected static TEventManager GetEventManager<TEventManager>(AddRemoveHandler add = null, AddRemoveHandler remove = null) where TEventManager : CwWeakEventManager<TSender, TEventArgs, TListener>, new()
    {
      Object manager;
      if (Managers.TryGetValue(typeof (TEventManager), out manager))
      {
        return (TEventManager) manager;
      }

      var result = new TEventManager();
      result._add = add;
      result._remove = remove;
      manager = result;
      Managers.Add(typeof (TEventManager), manager);

      Guard.ThrowIf.Variable.IsNull(manager, nameof(manager));
      return (TEventManager) manager;
    }

    [PublicAPI]
    public int GetSenderCount()
    {
      return _dictionary.Count;
    }

    [PublicAPI]
    public int GetListenerCountOfSender(ReferenceKey<TSender> senderKey)
    {
      // The count includes dead references not yet cleaned.
      if (_dictionary.TryGetValue(senderKey, out List<WeakReference<ICwWeakEventListener>> listeners))
      {
        Guard.ThrowIf.Variable.IsNull(listeners, nameof(listeners));
        return listeners.Count;
      }

      return 0;
    }

    [PublicAPI]
    protected void ProtectedAddListener(TSender source, TListener listener)
    {
      Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));

      CleanIfNeed();

      lock (_lockObject)
      {
        var eventKey = new ReferenceKey<TSender>(source);
        if (!_dictionary.TryGetValue(eventKey, out List<WeakReference<ICwWeakEventListener>> listeners))
        {
          listeners = new List<WeakReference<ICwWeakEventListener>>();
          _dictionary.Add(eventKey, listeners);
          _capacity++;
          // Runs inside the lock and only for a new key, so each source gets one DeliverEvent
          // subscription however many listeners it has.
          StartListening(source); // Start listening only once for each event
        }

        Guard.ThrowIf.Variable.IsNull(listeners, nameof(listeners));
        listeners.Add(new WeakReference<ICwWeakEventListener>(listener));
      }
    }

    [PublicAPI]
    protected void ProtectedRemoveListener(TSender source, TListener listener)
    {
      // Null arguments are ignored silently, after the clean check.
      CleanIfNeed();

      if (source == null ||
          listener == null)
      {
        return;
      }

      lock (_lockObject)
      {
        var eventKey = new ReferenceKey<TSender>(source);
        if (!_dictionary.TryGetValue(eventKey, out List<WeakReference<ICwWeakEventListener>> listeners))
        {
          return;
        }

        Guard.ThrowIf.Variable.IsNull(listeners, nameof(listeners));

        // Removes only the first live entry whose target Equals the listener. Dead entries never
        // match.
        var weakHandler =
          listeners.FirstOrDefault
            (
              x =>
                {
                  Guard.ThrowIf.Variable.IsNull(x, nameof(x));
                  if (!x.TryGetTarget(out ICwWeakEventListener target))
                  {
                    return false;
                  }

                  return
                    listener.Equals(target);
                }
            );

        if (weakHandler != null)
        {
          listeners.Remove(weakHandler);
        }

        // Also fires when the list was already emptied by cleaning, which unhooks the source and
        // drops its key.
        if (listeners.Count == 0)
        {
          StopListening(source);
          _dictionary.Remove(eventKey);
        }
      }
    }

    private void CleanIfNeed()
    {
      // Clean repeats this check under the lock and renews the sentinel itself, so concurrent
      // callers clean only once.
      if (!_cleanChecker.IsAlive)
      {
        Clean();
        _cleanChecker = new WeakReference(new object());
      }
    }

    /// <summary>
    /// Начать слушать &lt;sender&gt;. Может быть переопределен потомками для автоматического добавления. 
    /// </summary>
    /// <param name="source">Источник событий</param>
    protected virtual void StartListening(TSender source)
    {
      if (_add != null)
      {
        _add(source, DeliverEvent);
      }
    }

    /// <summary>
    /// Закончить слушать &lt;sender&gt;. Может быть переопределен потомками для автоматического удаления.
    /// </summary>
    /// <param name="source">Источник событий</param>
    protected virtual void StopListening(TSender source)
    {
      if (_remove != null)
      {
        _remove(source, DeliverEvent);
      }
    }

    /// <summary>
    /// Доставляет событие всем живым подписчикам
    /// </summary>
    /// <param name="sender">Источник события</param>
    /// <param name="e">Агрументы события</param>
    [PublicAPI]
    protected void DeliverEvent([NotNull] object sender, [NotNull] TEventArgs e)
    {
      Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));

      List<ICwWeakEventListener> aliveListeners;

      lock (_lockObject)
      {
        // The cast throws if sender is not a TSender. Lookup uses a new key that matches the
        // stored one by identity hash and the same live object.
        var eventKey = new ReferenceKey<TSender>((TSender) sender);
        if (!_dictionary.TryGetValue(eventKey, out List<WeakReference<ICwWeakEventListener>> listeners))
        {
          return;
        }

        Guard.ThrowIf.Variable.IsNull(listeners, nameof(listeners));

        aliveListeners = new List<ICwWeakEventListener>(listeners.Count);

        foreach (var weakReference in listeners)
        {
          Guard.ThrowIf.Variable.IsNull(weakReference, nameof(weakReference));
          if (weakReference.TryGetTarget(out ICwWeakEventListener target))
          {
            aliveListeners.Add(target);
          }
        }

        aliveListeners = FilterListeners((TSender) sender, aliveListeners, e);
      }

      // Listeners are called outside the lock from a snapshot, so callbacks that add or remove
      // listeners do not alter the list being walked and do not hold other threads.
      foreach (var listener in aliveListeners)
      {
        // GetType() passes the concrete manager type, so one listener can tell managers apart.
        listener.ReceiveWeakEvent(GetType(), sender, e);
      }
    }

    /// <summary>
    /// Фильтрует слушателей. Вызывается для каждого события. Может быть переопределен потомками для фильтрации слушаетелей.
    /// </summary>
    /// <param name="sender">Источник события.</param>
    /// <param name="aliveListeners">Сисок живых слушателей основанный на кешируемых слабых ссылках.</param>
    /// <param name="args">Аргументы события.</param>
    /// <returns>Список сильных ссылок на слушателей, которым будет передаваться событие.</returns>
    protected virtual List<ICwWeakEventListener> FilterListeners([NotNull] TSender sender, [NotNull] List<ICwWeakEventListener> aliveListeners, [NotNull] TEventArgs args)
    {
      Guard.ThrowIf.Argument.IsNull(args, nameof(args));
      Guard.ThrowIf.Argument.IsNull(aliveListeners, nameof(aliveListeners));
      Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));

      return aliveListeners;
    }

    private void Clean()
    {
      if (_cleanChecker.IsAlive)
      {
        return;
      }

      // Senders are purged before listeners, so lists for collected sources are dropped, after any
      // temporary listeners are notified, instead of being scanned. The dictionary is then rebuilt
      // if needed, and OnClean runs outside the lock.
      lock (_lockObject)
      {
        if (_cleanChecker.IsAlive)
        {
          return;
        }

        CleanSenders();
        CleanListeners();
        RecoverDictionary();

        _cleanChecker = new WeakReference(new object());
      }

      OnClean();
    }

    [PublicAPI]
    protected virtual void OnClean()
    {
    }

    private void CleanListeners()
    {
      foreach (var list in _dictionary.Values)
      {
        if (list != null)
        {
          var deadIndexes = GetDeadListeners(list);
          if (deadIndexes != null)
          {
            // Indexes are ascending, so removing from the end keeps earlier indexes valid. For
            // example, with dead entries [1, 3], index 3 is removed and then index 1. Lists left
            // empty stay in the dictionary, and their sources stay hooked.
            for (var i = deadIndexes.Count - 1; i >= 0; i--)
            {
              list.RemoveAt(deadIndexes[i]);
            }
          }
        }
      }
    }

    private void CleanSenders()
    {
      // Keys are collected first because removing entries while enumerating Keys would throw.
      var depricatedIndeces = new List<ReferenceKey<TSender>>();
      foreach (var item in _dictionary.Keys)
      {
        if (item.Source == null)
        {
          depricatedIndeces.Add(item);
        }
      }

      foreach (var item in depricatedIndeces)
      {
        if (_isWeakEventTemporaryListener)
        {
          NotifyTemporaryListenersToBeRemoved(item);
        }

        _dictionary.Remove(item);
      }
    }

    private void NotifyTemporaryListenersToBeRemoved(ReferenceKey<TSender> eventKey)
    {
      // Only listeners that are still alive receive OnRemoveDeadListener.
      foreach (var wrListener in _dictionary[eventKey])
      {
        Guard.ThrowIf.Variable.IsNull(wrListener, nameof(wrListener));
        if (wrListener.TryGetTarget(out var listener))
        {
          (listener as IWeakEventTemporaryListener)?.OnRemoveDeadListener();
        }
      }
    }

    private void RecoverDictionary()
    {
      // Rebuilds only when far more sources were added than remain, and past a floor. For example,
      // capacity 2500 with 1000 keys gives 2500 > 2000 and 2500 > 1000, so the dictionary is
      // copied into a fresh one and capacity resets to 1000.
      if (_capacity > _dictionary.Count * 2 && _capacity > MinCapacityToRecovery)
      {
        var oldDictionary = _dictionary;
        _dictionary = new Dictionary<ReferenceKey<TSender>, List<WeakReference<ICwWeakEventListener>>>(oldDictionary);
        _capacity = _dictionary.Count;
      }
    }

    [PublicAPI]
    protected void ProtectedClearDictionary()
    {
      // StopListening is not called here, so handlers already attached to sources stay attached.
      _dictionary = new Dictionary<ReferenceKey<TSender>, List<WeakReference<ICwWeakEventListener>>>();
      _capacity = 0;
    }

    private List<int> GetDeadListeners(IReadOnlyList<WeakReference<ICwWeakEventListener>> listeners)
    {
      // Returns null rather than an empty list when nothing is dead. An entry counts as dead if
      // its target was collected, or if its target is a temporary listener whose IsAlive() is
      // false; such a listener gets OnRemoveDeadListener before its index is recorded.
      List<int> result = null;
      for (var i = 0; i < listeners.Count; i++)
      {
        if (listeners[i].TryGetTarget(out var listener))
        {
          if (listener is IWeakEventTemporaryListener temporaryListener && !temporaryListener.IsAlive())
          {
            temporaryListener.OnRemoveDeadListener();
          }
          else
          {
            continue;
          }
        }

        if (result == null)
        {
          result = new List<int>();
        }

        result.Add(i);
      }

      return result;
    }
  }
}
