namespace Prisarix.RBim.RPlatform.General {
    /// <summary>
    /// The numeric values are fixed: Failed is -1, Succeeded is 0 and Canceled is 1.
    /// </summary>
    public enum CommandResult {
        /// <summary>
        /// При выполнении команды произошла ошибка
        /// </summary>
        Failed = -1,

        /// <summary>
        /// Команда успешно выполнена
        /// </summary>
        Succeeded = 0,

        /// <summary>
        /// Команда была отменена пользователем
        /// </summary>
        Canceled = 1,

        /// <summary>
        /// The same as <see cref="Canceled"/>, in the spelling some commands use.
        /// </summary>
        Cancelled = Canceled,

        /// <summary>
        /// The same as <see cref="Succeeded"/>.
        /// </summary>
        Ok = Succeeded
    }
}
