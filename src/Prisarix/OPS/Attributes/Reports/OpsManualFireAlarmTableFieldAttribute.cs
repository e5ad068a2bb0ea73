using System;
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports;

/// <summary>
/// Marks the fields of a record that the manual call point table lists as columns; Text is the column caption.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public sealed class OpsManualFireAlarmTableFieldAttribute : ItemAttribute
{
}
