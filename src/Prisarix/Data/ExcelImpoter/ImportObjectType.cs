namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Предопреденные типы обрабатываемых объектов
    /// </summary>
    public enum ImportObjectType
    {
        /// <summary>
        /// Новый объект
        /// </summary>
        New,

        /// <summary>
        /// Объект обновления
        /// </summary>
        Update,

        /// <summary>
        /// Потерянный объект
        /// </summary>
        Deleted,

        /// <summary>
        /// Новый объект: то же, что <see cref="New"/>.
        /// </summary>
        Add = New,

        // Members the callers name beyond the ones above.
        Existed = 3
    }
}
