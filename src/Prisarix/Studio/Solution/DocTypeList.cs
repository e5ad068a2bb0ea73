/*
 * Collects document types as an item collection that can also be used through the IDocumentType
 * interface, with all behaviour inherited from ItemTypeList.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>Класс коллекции типов документов.</summary>
    internal sealed class DocTypeList : ItemTypeList<DocType, IDocumentType>, IDocumentTypeCollection
    {
        public DocTypeList(IItemComposite itemComposite)
            : base(itemComposite)
        { }
    }
}
