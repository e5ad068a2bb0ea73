using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A node of a sort table: the order in which a tree shows the elements of one level (the
    /// order of the children, matched by text) and whether the element starts expanded.
    /// </summary>
    public interface ISortTableItem : IItemComposite
    {
        /// <summary>
        /// Whether the tree element of this node starts expanded.
        /// </summary>
        bool Expand { get; set; }

        /// <summary>
        /// Whether the node keeps its own expand state, which the user sets with its check box.
        /// </summary>
        bool OwnExpandFlag { get; set; }

        /// <summary>
        /// The child node with the text <paramref name="text"/>; null when there is none.
        /// </summary>
        ISortTableItem GetChild(string text);

        /// <summary>
        /// Position of the child node with the text <paramref name="text"/>; -1 when there is none.
        /// </summary>
        int IndexOf(string text);
    }
}
