using System;
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports;

/// <summary>
/// Marks the fields of a record that the train table of the alarm system lists as columns; Text is the column caption.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public sealed class OpsTrainTableFieldAttribute : ItemAttribute
{
    public OpsTrainTableFieldAttribute()
    {
    }

    /// <summary>
    /// Gives the column caption directly.
    /// </summary>
    public OpsTrainTableFieldAttribute(object text)
    {
        Text = text;
    }
}
