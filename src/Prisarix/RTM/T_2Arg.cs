namespace Prisarix.RTM;

/// <summary>
/// Аргумент для вычисления из определенных значений таблицы.<br/>
/// Первый аргумент - эффективное число
/// Нэ.<br/>
/// Второй аргумент - групповой коэффициент использования.
/// </summary>
public class T_2Arg
{
    #region Public Properties

    /// <summary>
    /// Matched against record EffectiveCountReceiver with an epsilon compare; a value between two
    /// rows is interpolated.
    /// </summary>
    public double Neff { get; set; }

    public double Ki { get; set; }

    #endregion Public Properties
}
