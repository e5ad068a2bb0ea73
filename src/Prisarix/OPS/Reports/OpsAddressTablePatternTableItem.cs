/*
 * Serializable pattern-table item type for the address table. It declares no members of its own.
 */
using System.Xml.Serialization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports;

[ItemSerializable]
public class OpsAddressTablePatternTableItem : PatternTableItem
{
}
