namespace Prisarix.Studio.WPF.TreeControl
{
    /// <summary>
    /// Sort direction of tree items; NONE keeps the original order.
    /// </summary>
    public enum SortOrder
    {
        NONE,
        ASCENDING,
        DESCENDING,

        // The callers' names for the same orders.
        None = NONE,
        Unsorted = NONE,
        Ascending = ASCENDING,
        ASC = ASCENDING,
        Descending = DESCENDING,
        One = ASCENDING,
        Default = NONE,
        NoSort = NONE,
        Unordered = NONE,

        // Sorted by the tree's comparer (ItemSorter, else the texts), at every level.
        Custom = ASCENDING,
        Recursive = ASCENDING
    }
}
