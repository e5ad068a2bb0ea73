using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.Data.Forms
{
    using WPF;

    /// <summary>
    /// Интерфейс для пользовательского контрола данных
    /// </summary>
    public interface IDbPropertyCustomControl
    {
        /// <summary>
        /// ReadOnly режим
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Интерфейс пропертиГрида
        /// </summary>
        IPropertyGridControl PropertyGrid { get; }

        /// <summary>
        /// Признак отображения описания
        /// </summary>
        bool ShowDescription { get; set; }

        /// <summary>
        /// Ссылка на родительскую форму
        /// </summary>
        DataBaseWindow ParentForm { get; set; }

        /// <summary>
        /// Выбрать объект
        /// </summary>
        /// <param name="itemObject">Объект</param>
        void SelectObject(IItemObject itemObject);

        /// <summary>
        /// Событие, взываемое при изменении свойства
        /// </summary>
        event global::System.EventHandler PropertyChanged;

        /// <summary>
        /// Обновить PropertyGrid
        /// </summary>
        void RefreshPropertyGrid();
    }
}
