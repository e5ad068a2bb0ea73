namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// An element that holds a parameter definition of the document.
    /// </summary>
    public interface IRevitParameterElement : IRevitElement
    {
    }
}
