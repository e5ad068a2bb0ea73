namespace Prisarix.Heating.Nets.Calc;

using Prisarix.WS.DbObjects;

/// <summary> Параметры расчета трассы тепловой сети. </summary>
public interface IHeatingCalcTrace
{
    #region Properties.

    /// <summary> Возвращает/задает тепловую мощность участка тепловой сети. </summary>
    double Heat { get; set; }

    /// <summary> Возвращает длину участка тепловой сети. </summary>
    double Length { get; }

    /// <summary> Возвращает диаметр участка тепловой сети. </summary>
    double Diameter { get; }

    /// <summary> Возвращает/задает значение массового расхода теплоносителя. </summary>
    double CoolantFlow { get; set; }

    /// <summary> Возвращает удельную потерю давления на трение. </summary>
    double ResistivityOfFriction { get; }

    /// <summary> Возвращает скорость теплоносителя. </summary>
    double CoolantVelocity { get; }

    /// <summary> Возвращает/задает сумму коэффициентов местного сопротивления. </summary>
    double CoefficientsOfLocalResistanceSum { get; set; }

    /// <summary> Возвращает потерю давления на местное сопротивление. </summary>
    double PressureLossToLocalResistance { get; }

    /// <summary>
    /// Возвращает потери давления на трение. С учетом рабочей длины участка.
    /// </summary>
    double PressureLossToFriction { get; }

    /// <summary> Возвращает суммарные потери давления на участке. </summary>
    double PressureLossSum { get; }

    /// <summary> Труба.  </summary>
    IDbPipe Pipe { get; }

    /// <summary> Порядковый номер участка. </summary>
    int Section { get; set; }
    #endregion
}
