/*
 * Class attribute with obsolete, merge-category and sorted flags, plus types for the menu
 * provider, initializer and prefilter.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class DataTypeAttribute : ItemIconedAttribute
{
    public bool IsObsolete { get; set; }
    public bool IsMergeCategory { get; set; }

    /// <summary>
    /// Sets both flags to false explicitly; an attribute usage can still turn them on through named
    /// arguments.
    /// </summary>
    public DataTypeAttribute()
    {
        IsMergeCategory = false;
        IsSorted = false;
    }

    public bool IsSorted { get; set; }
    /// <summary>
    /// Граф меню типа
    /// </summary>
    public Type MenuProvider { get; set; }
    /// <summary>
    /// Инициализатор
    /// </summary>
    public Type Initializator { get; set; }
    /// <summary>
    /// Предварительная фильтрация элементов
    /// </summary>
    public Type PreFilter { get; set; }
}
