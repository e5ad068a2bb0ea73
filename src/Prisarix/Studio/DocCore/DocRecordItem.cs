/*
 * Serializable node whose children are the items of a record's fields.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.DocCore
{
    [ItemSerializable]
    public class DocRecordItem : ItemComposite
    {
    }
}
