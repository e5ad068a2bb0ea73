namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// How the elements of a tree are selected. The parts name the same mode in several ways;
    /// those names share the value of their mode.
    /// </summary>
    public enum SelectionModeEnum
    {
        /// <summary>
        /// One element at a time.
        /// </summary>
        Single = 0,

        /// <summary>
        /// One element at a time; the selected element is also marked.
        /// </summary>
        SingleMark = 1,

        /// <summary>
        /// Several elements at once.
        /// </summary>
        Multiple = 2,

        /// <summary>
        /// Several elements at once; selecting an element selects the elements under it too.
        /// </summary>
        Recursive = 3,

        Default = Single,
        One = Single,
        OneObjectOnly = Single,
        OneSelection = Single,
        OnlyOneElement = Single,
        AllowSingleSelection = Single,
        SingleRow = Single,
        SingleSelect = Single,
        SingleSelection = Single
    }
}
