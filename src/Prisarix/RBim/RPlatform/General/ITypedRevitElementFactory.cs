/*
 * Test-and-wrap pair for typed access; the out T lets a factory of a derived type stand in for one
 * of its base type.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface ITypedRevitElementFactory<out T> where T: IRevitElement
    {
        bool IsSuitable(IRevitElement revitElement);
        T Create(IRevitElement revitElement);
    }
}
