using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Prisarix.Platform.WeakEventManager
{
  /// <summary>
  /// Менеджер слабых событий для PropertyChanged
  /// </summary>
  public sealed class PropertyChangedWeakEventManager : CwWeakEventManager<INotifyPropertyChanged, EventArgs, ICwWeakEventListener>
  {
    /// <summary>
    /// Добавляет слушателя(<see cref="listener"/> для событий PropertyChanged на объекте <see cref="source"/>
    /// </summary>
    /// <param name="source">Объект за чьими свойствами нужно следить</param>
    /// <param name="listener">Слушатель</param>
    [PublicAPI]
    public static void AddListener([NotNull] INotifyPropertyChanged source, [NotNull] ICwWeakEventListener listener)
    {
      Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      CurrentManager.ProtectedAddListener(source, listener);
    }

    /// <summary>
    /// Убирает слушателя
    /// </summary>
    /// <param name="source">Объект за чьими свойствами нужно следить</param>
    /// <param name="listener">Слушатель</param>
    [PublicAPI]
    public static void RemoveListener([CanBeNull] INotifyPropertyChanged source,[CanBeNull] ICwWeakEventListener listener)
    {
      // A null source or listener is accepted and ignored by ProtectedRemoveListener.
      CurrentManager.ProtectedRemoveListener(source, listener);
    }

    /// <summary>
    /// Subscribes a handler bound to this manager, so the source references the manager rather than
    /// any listener. StopListening must remove the same method for the unsubscription to match.
    /// </summary>
    protected override void StartListening(INotifyPropertyChanged source)
    {
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      source.PropertyChanged += ItemCategoryChanged;
    }
    private void ItemCategoryChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
      Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
      DeliverEvent(sender, e);
    }

    protected override void StopListening([NotNull] INotifyPropertyChanged source)
    {
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      source.PropertyChanged -= ItemCategoryChanged;
    }

    /// <summary>
    /// Obtained without add or remove handlers, because StartListening and StopListening attach
    /// directly.
    /// </summary>
    static PropertyChangedWeakEventManager CurrentManager
    {
      get
      {
        return GetEventManager<PropertyChangedWeakEventManager>();
      }
    }
  }
}
