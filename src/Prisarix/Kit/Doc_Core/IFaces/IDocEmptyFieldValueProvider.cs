/*
 * Declares one hook that maps a record's reflected property to a string.
 */
namespace Prisarix.Kit.Doc_Core.IFaces
{
    public interface IDocEmptyFieldValueProvider
    {
        string GetEmptyFieldValue(System.Reflection.PropertyInfo recordProperty);
    }
}
