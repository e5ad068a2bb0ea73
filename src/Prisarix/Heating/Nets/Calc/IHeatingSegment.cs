namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Участок тепловой сети
/// </summary>
public interface IHeatingSegment : IHeatingCalcTrace
{
    /// <summary>
    /// Объем
    /// </summary>
    double Volume { get; }
}
