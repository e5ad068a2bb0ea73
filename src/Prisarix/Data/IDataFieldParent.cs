using Prisarix.Reflection;

namespace Prisarix.Data;

/// <summary>
/// A parent reference holds a single object, so it has scalar get and set methods next to the list
/// methods it inherits.
/// </summary>
public interface IDataFieldParent : IDataFieldRelation, IItemPropertyReference
{
    /// <summary>
    /// Изменяет ссылку на родительский объект.
    /// </summary>
    /// <param name="owner">Объект, который будет изменен.</param>
    /// <param name="value">Значение, которое будет записано в поле.</param>
    void SetParentData(IDataObject owner, IDataObject value);
    /// <summary>
    /// Возвращает значение данного поля.
    /// </summary>
    /// <param name="owner">Объект, который будет прочитан.</param>
    IDataObject GetParentData(IDataObject owner);

    bool MainImage { get; set; }
}
