using System;
using System.Collections.Generic;

namespace Prisarix.Toolware
{
    /// <summary>
    /// Maps the database record types to the types of the data objects made for them in the drawing.
    /// </summary>
    public interface IDbDataToAcadDataDictionary
    {
        /// <summary>
        /// The data object type for the record type; null when the record type is not mapped.
        /// </summary>
        Type DataType(Type dbType);

        /// <summary>
        /// The data object type for the record's type; null when it is not mapped.
        /// </summary>
        Type DataType(object dbObj);

        /// <summary>
        /// Maps the record type to the data object type; the first mapping of a record type stays.
        /// </summary>
        void Add(Type dbType, Type objectType);

        /// <summary>
        /// The record types whose data object type is a T.
        /// </summary>
        IReadOnlyList<Type> GetDataTypeWhereAcadDataSupports<T>();
    }
}
