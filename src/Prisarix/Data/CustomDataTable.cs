/*
 * Builds a DataTable whose new rows are DataObject.CustomDataRow instances, each wrapping a
 * ReflectionDataObject made for the table's DataType. Every public constructor rejects a null
 * DataType before storing it, and the private one also rejects null serialization info.
 */
using System.Data;
using System.Runtime.Serialization;
using Prisarix.Common.Guard;

namespace Prisarix.Data;

internal sealed class CustomDataTable : DataTable
{
    public CustomDataTable(DataType dataType)
        : base()
    {
        Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));

        DataType = dataType;
    }

    public CustomDataTable(DataType dataType, string tableName)
        : base(tableName)
    {
        Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));

        DataType = dataType;
    }

    private CustomDataTable(DataType dataType, SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Guard.ThrowIf.Argument.IsNull(info, nameof(info));
        Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));

        DataType = dataType;
    }

    public CustomDataTable(DataType dataType, string tableName, string tableNamespace)
        : base(tableName, tableNamespace)
    {
        Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));

        DataType = dataType;
    }

    /// <summary>
    /// DataTable calls this for each new row, so every row gets its own ReflectionDataObject built
    /// from the same DataType.
    /// </summary>
    protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
    {
        return new DataObject.CustomDataRow(new ReflectionDataObject(DataType), builder);
    }

    public DataType DataType { get; }
}
