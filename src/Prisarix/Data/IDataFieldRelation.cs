using System.Collections.Generic;

namespace Prisarix.Data;

public interface IDataFieldRelation : IDataField
{
    /// <summary>
    /// Возвращает или задает тип поля данных.
    /// </summary>
    IDataType RelationType { get; set; }

    /// <summary>
    /// Возвращает список всех значений, записанных в данном поле.
    /// </summary>
    /// <param name="owner">Объект, который будет использоваться в качестве владельца значения.</param>
    IList<IDataObject> GetData(IDataObject owner);

    /// <summary>
    /// Задает все значения, записанные в данном поле.
    /// </summary>
    /// <param name="owner">Объект, который будет использоваться в качестве владельца значений.</param>
    /// <param name="value">Список значений.</param>
    void SetData(IDataObject owner, IList<IDataObject> value);
}
