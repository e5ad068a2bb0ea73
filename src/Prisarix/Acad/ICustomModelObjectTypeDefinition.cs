namespace Prisarix.Acad;

/// <summary>
/// Интерфейс поддержки типов объектов CAD-модели.
/// </summary>
/// <remarks>В зависимости от типа, которые определены глобально (в кубе), или локально.</remarks>
public interface ICustomModelObjectTypeDefinition
{
    /// <summary>
    /// Имя типа объекта.
    /// </summary>
    /// <remarks>Если локальный, то такое должно быть правило для определения этого типа объекта в этой проекте. </remarks>
    string CustomTypeDefinition { get; }
}
