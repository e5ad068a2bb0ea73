namespace Prisarix.Heating.Nets.Calc.Dwg;

/// <summary>
/// Графическое отображение циркуляционного кольца системы отопления.
/// </summary>
public interface IHeatingCirculatingRingDwg
{
    /// <summary>
    /// Возвращает и задает признак того, что это основное циркуляционное кольцо.
    /// </summary>
    bool IsMain { get; set; }

}
