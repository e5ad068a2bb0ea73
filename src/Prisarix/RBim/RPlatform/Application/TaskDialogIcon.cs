namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Тип иконки
    /// </summary>
    public enum TaskDialogIcon {
        /// <summary>
        /// Нет иконки
        /// </summary>
        None = 0,

        /// <summary>
        /// Иконка щита
        /// </summary>
        Shield = 0x0000FFFC,

        /// <summary>
        /// Иконка информации
        /// </summary>
        Information = 0x0000FFFD,

        /// <summary>
        /// Иконка ошибки
        /// </summary>
        Error = 0x0000FFFE,

        /// <summary>
        /// Иконка предупреждения
        /// </summary>
        Warning = 0x0000FFFF
    }
}
