using JetBrains.Annotations;

namespace Prisarix.ModuleBase
{
  /// <summary>
  /// Базовый класс компонента
  /// Компоненты ассемблеи подключаются с помощью функций класса CwModule
  /// </summary>
  [PublicAPI]
  public class CwComponent : ICwComponent
  {
    #region ICwComponent Members

    /// <summary>
    /// Инициализация компонента
    /// </summary>
    public virtual void Initialize(){ }

    /// <summary>
    /// Деинициализация компонента
    /// </summary>
    public virtual void Deinitialize() { }

    /// <summary>
    /// Активация компонента когда происходит переключение на модуль из другого модуля
    /// </summary>
    public virtual void Activate() { }

    /// <summary>
    /// Деактивация комонента когда происходит переключение на другой модуль со старого
    /// </summary>
    public virtual void Deactivate() { }

    #endregion
  }
}
