
namespace Prisarix.Acad;

/// <summary>
/// Хэш таблица для получения определения типа объекта по его имени.
/// </summary>
public interface IUgoTypeTable
{
    /// <summary>
    /// Maps attribute names to type information.
    /// </summary>
    void Add(string attrName, UgoTypeInfo typeInfo);
    bool TryGetValue(string attrName, out UgoTypeInfo typeInfo);
}
