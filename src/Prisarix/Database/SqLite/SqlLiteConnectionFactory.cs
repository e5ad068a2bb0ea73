using System.Data.SQLite;
using Prisarix.Database.SqlBase;

// ReSharper disable once CheckNamespace
namespace Prisarix.Database.SqLite
{
    /// <summary>
    /// Gives callers an IDataSourceConnection without referencing SQLite types, so the backing
    /// provider stays behind the interface.
    /// </summary>
    public static class SqlLiteConnectionFactory
    {
        /// <summary>
        /// Создает подключение к базе данных
        /// </summary>
        public static IDataSourceConnection CreateConnection()
        {
            // The returned connection is not open yet; OpenConnection must be called before
            // building commands.
            return new SqlLiteDataSourceConnection();
        }
        
        /// <summary>
        /// Создает новую SQLite базу по пути указанному в параметре
        /// </summary>
        /// <param name="path">Путь к создаваемой базе</param>
        public static void CreateFile(string path)
        {
            // Creates an empty database file, replacing any existing file at that path.
            SQLiteConnection.CreateFile(path);
        }
    }
}
