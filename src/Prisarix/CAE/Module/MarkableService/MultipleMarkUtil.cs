/*
 * Stores per-property, per-index override values in an object's MarkData map and indexed result
 * values in ResultMarkData. GetMarkData reads an override when one exists and otherwise falls back
 * to the property's own current value through reflection, so callers always get a value for a real
 * property name.
 */
using System.Collections.Generic;

using Prisarix.Utils;

namespace Prisarix.CAE.Module.MarkableService;

public static class MultipleMarkUtil
{
    /// <summary>
    /// Creates the inner index map for a property on first use. A second call with the same
    /// property and index replaces the stored value, so the last write wins.
    /// </summary>
    public static void AddMarkData(this IMultipleMarkObject obj, string propertyName, int index, object value)
    {
        Dictionary<string, Dictionary<int, object>> markDataEx = obj.MarkData;
        if (!markDataEx.TryGetValue(propertyName, out Dictionary<int, object> indexPropValue))
        {
            indexPropValue = new Dictionary<int, object>();
            markDataEx.Add(propertyName, indexPropValue);
        }
        if (indexPropValue.ContainsKey(index))
        {
            indexPropValue[index] = value;
        }
        else
        {
            indexPropValue.Add(index, value);
        }
    }

    public static object GetMarkData(IMultipleMarkObject obj, string propertyName, int index)
    {
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
        Dictionary<string, Dictionary<int, object>> markDataEx = obj.MarkData;
        // The property is looked up before the override map is checked, so an unknown property
        // name fails the guard even when an override is stored under that name.
        var propertyInfo = obj.GetType().GetProperty(propertyName);
        Guard.ThrowIf.Variable.IsNull(propertyInfo, nameof(propertyInfo));

        if (!markDataEx.TryGetValue(propertyName, out Dictionary<int, object> indexPropValue))
        {
            // No overrides exist for this property at all, so the live property value is returned.
            return propertyInfo.GetValue(obj, null);
        }

        if (indexPropValue.TryGetValue(index, out object value))
        {
            return value;
        }

        // Overrides exist for the property but not for this index, so the live value is returned
        // here too.
        return propertyInfo.GetValue(obj, null);
    }

    /// <summary>
    /// Overwrites any value already stored at the same index, for example a second call with index
    /// 2 replaces the first.
    /// </summary>
    public static void AddResultData(IMultipleMarkObject obj, int index, object value)
    {
        Dictionary<int, object> indexedValue = obj.ResultMarkData;
        if (indexedValue.ContainsKey(index))
        {
            indexedValue[index] = value;
        }
        else
        {
            indexedValue.Add(index, value);
        }
    }
}
