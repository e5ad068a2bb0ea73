using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

/// <summary> Обновление давлений в кольцах за счет избыточного насоса. </summary>
public interface IHeatingRingsPressureDifferencesUpdater
{ 
    /// <summary>
    /// Обновляет давления в кольцах за счет избыточного давления
    /// (за счет насоса у коллекторов).
    /// </summary>
    /// <param name="rings"> Циркуляционные кольца. </param>
    /// <param name="pressureIncreaseInkPa">Избыточное давление, кПа.</param> 
    void UpdateRingsPressureDifferences(IEnumerable<IHeatingCirculatingRing> rings, double pressureIncreaseInkPa);
}
