namespace Prisarix.Utils
{
    /// <summary>
    /// Тип сообщения при импорте/экспорте
    /// </summary>
    public enum ImportExportErrorCode
    {
        Added,
        Exist,
        Error,
        None,

        // The importer's names for the same kinds of message.

        /// <summary>
        /// Запись добавлена; то же, что <see cref="Added"/>
        /// </summary>
        Ok = Added,

        /// <summary>
        /// Такая запись уже есть; то же, что <see cref="Exist"/>
        /// </summary>
        Conflict = Exist,

        /// <summary>
        /// Значение не подходит полю; то же, что <see cref="Error"/>
        /// </summary>
        WrongData = Error
    }
}
