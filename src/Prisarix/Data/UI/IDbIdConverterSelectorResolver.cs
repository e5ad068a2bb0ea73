namespace Prisarix.Data.UI;

/// <summary>
/// Создаёт выборщик типа объектов для свойства-идентификатора объекта.
/// </summary>
public interface IDbIdConverterSelectorResolver
{
    /// <summary>
    /// Выборщик типа <typeparamref name="TD"/>, созданный для объекта, свойство которого редактируется.
    /// </summary>
    IObjectTypeSelector GetSelector<TD>(object obj) where TD : IObjectTypeSelector;
}
