using System;
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports;

/// <summary>
/// Marks the fields of a record that the address table of the alarm system lists as columns; Text is the column caption.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public sealed class OpsAddressTableFieldAttribute : ItemAttribute
{
    public OpsAddressTableFieldAttribute()
    {
    }

    /// <summary>
    /// Gives the column caption directly.
    /// </summary>
    public OpsAddressTableFieldAttribute(object text)
    {
        Text = text;
    }
}
