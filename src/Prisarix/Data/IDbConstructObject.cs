namespace Prisarix.Data
{
    /// <summary>
    /// Объект базы данных, который заполняет себя при создании новой записи.
    /// </summary>
    public interface IDbConstructObject
    {
        /// <summary>
        /// Вызывается, когда объект создан в базе; после вызова объект сохраняется в свою запись.
        /// </summary>
        void OnCreateInDb();
    }
}
