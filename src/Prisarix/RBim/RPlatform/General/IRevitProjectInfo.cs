namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// The document's project information element.
    /// </summary>
    public interface IRevitProjectInfo : IRevitElement
    {
    }
}
