/*
 * Serializable pattern table item type with no members, referenced by PenetrationRecordAttribute.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.Penetration.Attributes;

[ItemSerializable]
public sealed class PenetrationTableItemType : PatternTableItem
{
}
