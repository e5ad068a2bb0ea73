using System;

namespace Prisarix.Acad
{
    /// <summary>
    /// Объект, который связывается с записями нескольких типов базы данных: он запоминает тип записи, по которой
    /// создан (перед тем как ему задают идентификатор записи и сохраняют).
    /// </summary>
    public interface IDbIdMultipleTypeProvider
    {
        /// <summary>
        /// Тип записи базы данных, по которой создан объект.
        /// </summary>
        Type DbType { get; set; }
    }
}
