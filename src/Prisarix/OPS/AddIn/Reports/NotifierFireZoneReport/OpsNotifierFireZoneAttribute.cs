/*
 * Serializable pattern-table item type that adds no members of its own.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;

[ItemSerializable]
public sealed class OpsNotifierFireZoneAttribute : PatternTableItem;
