using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

/// <summary> Калькулятор гидравлического расчета тепловой сети. </summary>
public interface IHeatingTraceHydralicCalculator
{
    /// <summary> Возвращает значение массового расхода теплоносителя. </summary>
    /// <param name="heat"> Тепловая мощность участка тепловой сети. </param>
    /// <param name="b1"> Коэффициенты, по которым считается массовый расход теплоносителя. </param>
    /// <param name="b2"> Коэффициенты, по которым считается массовый расход теплоносителя. </param>
    /// <param name="feedTemperature"> Температура подающего трубопровода. </param>
    /// <param name="returnTemperature"> Температура обратного трубопровода. </param>
    /// <returns> Значение массового расхода теплоносителя. </returns>
    double CalcCoolantFlow(double heat, double b1, double b2, double feedTemperature, double returnTemperature);

    /// <summary> Возвращает величину удельной потери давления на трение. </summary>
    /// <param name="coolantFlow"> Значение массового расхода теплоносителя. </param>
    /// <param name="pipe"> Труба.</param>
    /// <param name="feedTemperature"> Температура подающего трубопровода. </param>
    double CalcResistivityOfFriction(double coolantFlow, IDbPipe pipe, double feedTemperature);
    
    /// <summary> Возвращает скорость теплоносителя. </summary>
    /// <param name="coolantFlow"> Значение массового расхода теплоносителя. </param>
    /// <param name="pipe"> Труба. </param>
    /// <param name="feedTemperature"> Температура подающего трубопровода. </param>
    double CalcCoolantVelocity(double coolantFlow, IDbPipe pipe, double feedTemperature);

    /// <summary> Возвращает потерю давления на местное сопротивление. </summary>
    /// <param name="coolantVelocity"> Скорость теплоносителя. </param>
    /// <param name="coefficientsOfLocalResistanceSum"> Сумма коэффициентов местного сопротивления. </param>
    double CalcPressureLossToLocalResistance(double coolantVelocity, double coefficientsOfLocalResistanceSum);

    /// <summary> Рассчитывает массу потока, при выделении тепла на  1 градус. </summary>
    /// <param name="heatPortion"> Порция тепла. </param>
    /// <param name="feedTemperature"> Температура в подающем трубопроводе. </param>
    /// <param name="returnTemperature"> Температура в обратном трубопроводе. </param> 
    double CalcCoolantFlow(double heatPortion, double feedTemperature, double returnTemperature);
}
