using Prisarix.CAE;
using Prisarix.SP130;

namespace Prisarix.Electrica;

/// <summary>
///   Контейнер данных потребителя
/// </summary>
public sealed class ElConsumerDataContainer : ConsumerDataContainer
{
    /// <summary>
    ///   Техническое оборудование
    /// </summary>
    public TechnicalEquip TechEquip { get; set; }

    /// <summary>
    ///   Категория
    /// </summary>
    public ElObjCategory ObjCategory { get; set; }

    /// <summary>
    ///   Режим работы
    /// </summary>
    public ElWorkMode WorkMode { get; set; }

    /// <summary>
    ///   ИД ТЭК объекта
    /// </summary>
    public int GxId { get; set; } = -1;

    /// <summary>
    ///   ИД потребителя на котором лежит текущий объект
    /// </summary>
    public int RtmId { get; set; } = -1;
}
