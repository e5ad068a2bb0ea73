namespace Prisarix.Studio.Forms
  {
  /// <summary>
  /// Интерфейс для работы с многостраничным редактором свойств, содержащим страницы с категориями.
  /// </summary>
  public interface IMultiPropPageCategorized
    {
    /// <summary>
    /// Возвращает строковое значение лабеля категории параметров
    /// </summary>
    /// <value>
    /// Категория
    /// </value>
    string Category { get; }
    }
  }
