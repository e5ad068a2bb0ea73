using Prisarix.Acad;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Interfaces.BusNet;

/// <summary>
/// A node in the bus tree that is tied to one drawing object.
/// </summary>
public interface IPointItem    : IItemComposite
{
    /// <summary>
    /// Базовый объект твердотельной библиотеки (как правило - это устройства из ТБ)
    /// </summary>
    IAcadObject MainObject { get; }

    /// <summary>
    /// Возвращает следующее оборудование ОПС, подключенное к шине
    /// </summary>
    /// <returns></returns>
    object? GetNextObject();
}
