using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.OpsSubjectArea;
/// <summary>
/// Current draw of an object, used to size loop and battery supply; values are in amperes.
/// </summary>
public interface ICurrentProvider : 
       IAcadObject
{
    /// <summary>
    /// Значение тока в дежурном режиме, А
    /// </summary>
    double IstandBy {  get; }

    /// <summary>
    /// Значение тока в режиме тревоги, А
    /// </summary>
    double Ialarm { get; }

    /// <summary>
    /// Признак подключения к питанию шлейфов
    /// </summary>
    bool IsTrainSupply {  get; }

    /// <summary>
    /// Признак подключения к питанию батарей
    /// </summary>
    bool IsBatterySupply { get; }
}
