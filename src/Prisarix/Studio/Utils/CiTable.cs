/*
 * Abstract base for a table whose rows, of type ItemType, are exposed as List, with serialization
 * and file access forwarded to TableFile. Error handling differs by method. String serialization
 * and deserialization log exceptions through ExceptionLogger and carry on. Open discards any
 * exception silently. Save lets exceptions reach the caller.
 */
using System;
using System.Collections;

namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// Класс таблица
    /// </summary>
    public abstract class CiTable : ICiTable
    {
        /// <summary>
        /// Строчки
        /// </summary>
        public abstract IList List
        {
            get;
        }

        /// <summary>
        /// Тип строчки
        /// </summary>
        public abstract Type ItemType
        {
            get;
        }

        public virtual string SerializeToString()
        {
            try
            {
                return TableFile.SerializeToString(this);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }

            // Reached only after a logged failure, so a failure shows up to callers only as an
            // empty string.
            return string.Empty;
        }

        public virtual void DeserializeFromString(string data)
        {
            try
            {
                TableFile.DeserializeFromString(this, data);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        public virtual void Open(string fileName)
        {
            try
            {
                TableFile.Open(this, fileName);
            }
            catch
            {
            }
        }

        public virtual void Save(string fileName)
        {
            TableFile.Save(this, fileName);
        }
    }
}
