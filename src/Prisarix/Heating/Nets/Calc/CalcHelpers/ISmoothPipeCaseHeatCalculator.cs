using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

/// <summary>
/// Описывает класс для расчета тепла гладкотрубных нагревательных приборов.
/// </summary>
internal interface ISmoothPipeCaseHeatCalculator
{
    /// <summary>
    /// Рассчитывает среднюю температуру в приборе.
    /// </summary>
    /// <param name="inTemperature">Входная температура.</param>
    /// <param name="temperatureLoss">Потери температуры в приборе.</param>
    double CalcAverageTemperature(double inTemperature, double temperatureLoss);

    /// <summary>
    /// Автоматически подбирает прибор по потребляемой тепловой мощности. 
    /// </summary>
    /// <param name="realHeat"> Тепловая мощность прибора. </param>
    /// <param name="averageTemperature"> Средняя температура в приборе. </param>
    /// <param name="heatingDevice"> Экземпляр гладкотрубного прибора системы отопления. </param>
    bool AutoSelectByHeat(double realHeat, double averageTemperature, double airTemperature, SmoothPipesCase heatingDevice);

    /// <summary>
    /// Рассчитывает тепловую нагрузку на гладкотрубный прибор.
    /// </summary>
    /// <param name="avgTemperature">Средняя температура в приборе.</param>
    double CalcHeatLoad(double avgTemperature, double airTemperature);

    /// <summary>
    /// Расчитывает площадь поверхности гладкотрубного прибора.
    /// </summary>
    /// <param name="heatFlowDensity">Плотность теплового потока поверхности</param>
    /// <param name="heat">Тепловая мощность</param>
    double CalculateArea(double heatFlowDensity, double heat);

    /// <summary>
    /// Рассчитывает потерю температуры в приборе.
    /// </summary>
    /// <param name="smoothPipesCase">Гладкотрубный прибор системы отопления.</param>
    /// <param name="coolantFlow">Массовый расход теплоносителя.</param>
    /// <param name="curTemperature">Температура теплоносителя.</param>
    /// <param name="airTemperature">Температура воздуха в помещении.</param>
    double CalcTemperatureLoss(SmoothPipesCase smoothPipesCase, double coolantFlow, double curTemperature, double airTemperature);

    /// <summary>
    /// Расчитывает плотность теплового потока поверхности.
    /// </summary>
    /// <param name="smoothPipesCaseCalcDeviceModelObject">Гладкотрубный прибор системы отопления.</param>
    double CalcHeatFlowDensity(SmoothPipesCaseCalcDeviceModelObject smoothPipesCaseCalcDeviceModelObject);

    /// <summary>
    /// Расчитывает тепловую мощность.
    /// </summary>
    /// <param name="smoothPipesCase">Гладкотрубный прибор системы отопления.</param>
    /// <param name="coolantTemperature">Температура теплоносителя.</param>
    /// <param name="airTemperature">Температура воздуха в помещении.</param>
    double CalculateHeat(SmoothPipesCase smoothPipesCase, double coolantTemperature,double airTemperature);
}
