namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// A type element (family symbol, system type) that instances are placed from.
    /// </summary>
    public interface IRevitElementType : IRevitElement
    {
    }
}
