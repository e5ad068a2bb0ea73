namespace Prisarix.Data
{
    /// <summary>
    /// Имена пунктов контекстного меню базы данных: по ним пункты находят автотесты.
    /// </summary>
    public enum MenuItemCaption
    {
        /// <summary>
        /// Сохранить все базы
        /// </summary>
        _saveAllDBs,

        /// <summary>
        /// Добавить новую базу
        /// </summary>
        _addNewDB,

        /// <summary>
        /// Открыть базу
        /// </summary>
        _openDB,
    }
}
