namespace Prisarix.ObjectLib.WireCommon.CaeFider.ViewModel
{
    /// <summary>
    /// Whether the connection net is shown flat or as a tree. List is value 0 and therefore the
    /// default.
    /// </summary>
    public enum ConnNetTreeState
    {
        List,
        Tree,

        // Members the callers name beyond the ones above.
        Electric
    }
}
