/*
 * Holds a sort field with its order, and declares the filter contract used to query data.
 */
using System.Collections.Generic;

namespace Prisarix.Data;

public class DataSortOrderItem
{
    public string Field { get; }
    public DataSortOrderEnum Order { get; }

    public DataSortOrderItem(string field, DataSortOrderEnum order)
    {
        // The field name is bracketed, so "Name" becomes "[Name]".
        Field = '[' + field + ']';
        Order = order;
    }
}

public interface IDataFilter
{
    string GetFilter();
    string GetSortOrder();
    List<DataSortOrderItem> SortOrderList { get; }
}
