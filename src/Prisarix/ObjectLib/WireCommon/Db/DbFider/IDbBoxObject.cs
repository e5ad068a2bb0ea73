namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    /// <summary>
    ///     Содержит имя файла, в котором хранится картинка, отображающая экземпляр записи.
    /// </summary>
    public interface IDbBoxObject
    {
        /// <summary>
        ///     Имя файла, в котором документ хранится для данной записи
        /// </summary>
        string DbDocument { get; }
    }
}
