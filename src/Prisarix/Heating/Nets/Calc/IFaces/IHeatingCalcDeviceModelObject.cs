using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Calc.IFaces;

/// <summary>
/// Описывает модельный объект отопительного прибора для расчета тепловой сети.
/// </summary>
public interface IHeatingCalcDeviceModelObject : IHeatingCalcModelObject, ITemperatureLossObject, ILocalResistanceObject, IHeatingDeviceCalcData, IHeatingDevice, IHtNeedUpdateAfterCalcObject
{
    /// <summary>
    /// Возвращает расчетный тепловой размер прибора.
    /// </summary>
    double CalculatedSize { get; }
    
    /// <summary> Возвращает единицу измерения размера. </summary>
    string SizeUnit { get; }

    /// <summary>
    /// Название позиции
    /// </summary>
    string DeviceName { get; }
  
    /// <summary>
    /// A text property separate from DeviceName, so changing one does not change the other.
    /// </summary>
    string Label { get; }


    /// <summary>
    /// Считает объемный расход теплоносителя.
    /// </summary>
    /// <param name="heatPortion">Тепло, приходящее к объекту.</param>
    /// <param name="feedTemperature">Температура подающего трубопровода.</param>
    /// <param name="returnTemperature">Температура обратного трубопровода.</param>
    double CalcCoolantFlow(double heatPortion, double feedTemperature, double returnTemperature);
}
