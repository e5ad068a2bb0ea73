namespace Prisarix.RTM;

/// <summary>
/// Аргумент для вычисления из определенных значений таблицы.<br/>
/// Первый аргумент - эффективное число
/// Нэ.<br/>
/// Второй аргумент - групповой коэффициент использования.
/// </summary>
public sealed class T_1Arg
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
