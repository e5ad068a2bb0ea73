namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// An element recognised as one kind (space, room, ceiling, generic model, electrical system...)
    /// by an <see cref="ITypedRevitElementFactory{T}"/>.
    /// </summary>
    public interface ITypedRevitElement : IRevitElement
    {
    }
}
