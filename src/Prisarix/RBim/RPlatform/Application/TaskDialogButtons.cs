using System;

namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Доступные кнопки диалогового окна
    /// </summary>
    [Flags]
    public enum TaskDialogButtons {
        /// <summary>
        /// Нет кнопок (невалидное состояние)
        /// </summary>
        None = 0,

        /// <summary>
        /// Кнопка ОК
        /// </summary>
        Ok = 1,

        /// <summary>
        /// Кнопка "Да"
        /// </summary>
        Yes = 2,

        /// <summary>
        /// Кнопка "Нет"
        /// </summary>
        No = 4,

        /// <summary>
        /// Кнопка "Отмена"
        /// </summary>
        Cancel = 8,

        /// <summary>
        /// Кнопка "Повторить"
        /// </summary>
        Retry = 16,

        /// <summary>
        /// Кнопка "Закрыть"
        /// </summary>
        Close = 32
    }
}
