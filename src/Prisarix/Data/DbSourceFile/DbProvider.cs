namespace Prisarix.Data.DbSourceFile;

/// <summary>
/// СУБД файла базы данных.
/// </summary>
public enum DbProvider
{
    /// <summary>
    /// SQL Server Compact, файлы ".sdf".
    /// </summary>
    SqlCe,

    /// <summary>
    /// SQLite, файлы ".db".
    /// </summary>
    Sqlite
}
