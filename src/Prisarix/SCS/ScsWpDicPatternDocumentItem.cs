/*
 * Serializable pattern document item that adds no members to PatternDocumentItem.
 */
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.SCS
{
    [ItemSerializable]
    public class ScsWpDicPatternDocumentItem : PatternDocumentItem { }
}
