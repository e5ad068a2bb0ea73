namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.SCS;

/// <summary>
/// Works out the earthing and neutral conductors for an object from its phase count and earthing
/// mode.
/// </summary>
public interface IElEarthingService
{
    /// <summary>
    ///  Возвращает список проводов заземления/нуля , обратно
    /// </summary>
    /// <param name="phaseCount">Кол-во фаз элемента/потребителя.</param>
    /// <param name="isConsumer">элемент/потребитель.</param>
    List<ThreadLabel> GetThreadEarth(int phaseCount, EarthingObjectMode objMode, bool isConsumer);

    /// <summary>
    /// Возвращает список проводов заземления в собственной сети для объекта.
    /// </summary>
    /// <param name="phaseCount">Количество фаз объекта.</param>
    /// <param name="objMode">Режим объекта.</param>
    /// <param name="isConsumer">Потребитель/Нет.</param>
    List<ThreadLabel> GetThreadEarthWithoutN(int phaseCount, EarthingObjectMode objMode, bool isConsumer);

    /// <summary>
    /// Used when an object's mode is PROJECT_MODE.
    /// </summary>
    EarthingModeEnum ProjectModeEarth
    {
        get;
        set;
    }
}
