/*
 * Records an old field name through the base class, together with a table name and a field within
 * that table; all of them are fixed at construction.
 */
using System;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class DataOldPrimitiveTableFieldNameAttribute : DataOldFieldNameAttributeBase
{
    public DataOldPrimitiveTableFieldNameAttribute(string oldName, string tableName, string primitiveTableField) : base(oldName)
    {
        TableName = tableName;
        PrimitiveTableField = primitiveTableField;
    }

    public string TableName { get; private set; }
    public string PrimitiveTableField { get; private set; }
}
