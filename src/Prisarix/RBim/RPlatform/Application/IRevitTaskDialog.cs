using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Информационное сообщение без перехода
    /// </summary>
    public interface IRevitTaskDialog {
        /// <summary>
        /// Заголовок диалогового сообщения
        /// </summary>
        string Title { set; }

        /// <summary>
        /// Основное сообщение диалогового окна
        /// </summary>
        string MainInstruction { set; }

        /// <summary>
        /// Полное содержимое диалогового окна
        /// </summary>
        string MainContent { set; }
        
        /// <summary>
        /// Иконка диалогового окна
        /// </summary>
        TaskDialogIcon Icon { set; }

        /// <summary>
        /// Кнопки диалогового окна
        /// </summary>
        TaskDialogButtons Buttons { set; }

        /// <summary>
        /// Признак добавления префикса в заголовок окна
        /// </summary>
        bool TitleAutoPrefix { set; }

        /// <summary>
        /// Показать диалоговое окно
        /// </summary>
        /// <returns>Результат выбора пользователя</returns>
        TaskDialogResult Show();
    }
}
