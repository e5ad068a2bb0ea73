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
        None
    }
}
