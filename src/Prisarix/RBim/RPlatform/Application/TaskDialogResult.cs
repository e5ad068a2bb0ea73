namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Результат отображения диалогового окна
    /// </summary>
    public enum TaskDialogResult {
        /// <summary>
        /// Нет результата (невыбранный результат)
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Кнопка ОК
        /// </summary>
        Ok = 0x01,

        /// <summary>
        /// Кнопка "Отмена"
        /// </summary>
        Cancel = 0x02,

        /// <summary>
        /// Кнопка "Повторить"
        /// </summary>
        Retry = 0x04,

        /// <summary>
        /// Кнопка "Да"
        /// </summary>
        Yes = 0x06,

        /// <summary>
        /// Кнопка "Нет"
        /// </summary>
        No = 0x07,

        /// <summary>
        /// Кнопка "Закрыть"
        /// </summary>
        Close = 0x08
    }
}
