/*
 * Serializable pattern table item that every cabling table uses.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.SCS.Reports.Cabling;

[ItemSerializable]
public class CableDicPatternTableItem : PatternTableItem
{
}
