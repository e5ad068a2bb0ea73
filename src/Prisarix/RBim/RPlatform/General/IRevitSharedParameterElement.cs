namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// The document element of a shared parameter, found by its GUID.
    /// </summary>
    public interface IRevitSharedParameterElement : IRevitParameterElement
    {
    }
}
