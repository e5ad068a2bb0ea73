// Stand-in for SQL Server Compact's SqlCeException, raised from the SQLite errors of the stand-in's commands.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// An error reported by the database engine.
    /// </summary>
    [Serializable]
    public class SqlCeException : DbException
    {
        /// <summary>SQL Server Compact's native error of a failed read or write of the database file.</summary>
        internal const int IoErrorNativeError = 25051;

        /// <summary>Makes an exception with a message and the engine's native error code.</summary>
        public SqlCeException(string message, int nativeError, Exception innerException)
            : base(message, innerException)
        {
            NativeError = nativeError;
        }

        /// <summary>The engine's native error code.</summary>
        public int NativeError { get; }

        /// <summary>Wraps an SQLite error, mapping the file I/O errors to SQL Server Compact's I/O error code.</summary>
        internal static SqlCeException From(SQLiteException exception)
        {
            int nativeError;
            switch (exception.ResultCode)
            {
                case SQLiteErrorCode.IoErr:
                case SQLiteErrorCode.CantOpen:
                case SQLiteErrorCode.Full:
                case SQLiteErrorCode.NotADb:
                case SQLiteErrorCode.Corrupt:
                    nativeError = IoErrorNativeError;
                    break;
                default:
                    nativeError = exception.ErrorCode;
                    break;
            }

            return new SqlCeException(exception.Message, nativeError, exception);
        }
    }
}
