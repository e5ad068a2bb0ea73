/*
 * Property attribute that holds settings for a primitive field: a main flag, a default value, a
 * maximum length and several loading flags.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property)]
public sealed class DataFieldPrimitiveAttribute : PropertyAttribute
{
    public bool Main { get; set; }
    public object DefaultValue { get; set; }

    /// <summary>
    /// True whenever DefaultValue is non-null, so a null default counts as having none.
    /// </summary>
    public bool HasDefaulValue => DefaultValue != null;

    /// <summary>
    /// Starts at -1 unless the attribute usage sets it.
    /// </summary>
    public int MaxLength { get; set; } = -1;

    public bool AllowFilter { get; set; }

    public bool MainImage { get; set; }

    public bool LazyLoad { get; set; }

    public bool Dependent { get; set; }
}
