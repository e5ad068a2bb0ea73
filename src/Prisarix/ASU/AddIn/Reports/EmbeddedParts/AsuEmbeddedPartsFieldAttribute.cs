/*
 * Marker attribute the report schema uses to pick which record properties become fields.
 */
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;


namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

public sealed class AsuEmbeddedPartsFieldAttribute : Prisarix.Reflection.ItemAttribute;
