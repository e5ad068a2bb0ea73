/*
 * Pattern table item type that the embedded parts table attribute assigns to its tables.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

[ItemSerializable]
public sealed class AsuEmbeddedPartsPatternTableItem : PatternTableItem;
