using System;

namespace Prisarix.Data.UI;

/// <summary>
/// Выбирает тип объектов базы данных, из которых пользователь выбирает значение идентификатора.
/// </summary>
public interface IObjectTypeSelector
{
    /// <summary>
    /// Тип выбираемых объектов.
    /// </summary>
    Type SelectType();
}
