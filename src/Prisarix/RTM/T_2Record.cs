using Prisarix.CAE.Model.TableService;
using Prisarix.Reflection;

namespace Prisarix.RTM;

/// <summary>
/// Запись 
/// Наименование таблицы - Значения
/// коэффициентов расчетной нагрузки Кр на шинах НН цеховых трансформаторов и
/// для магистральных шинопроводов напряжением до 1 кВ.
/// </summary>
public class T_2Record : ArgValRecord<T_2Arg, double>
{
    #region Public Properties

    /// <summary>
    /// Эффекивное число электроприемников
    /// </summary>
    [ColumnInfo(Name = "Nэ", ColumnNumber = 1)]
    public int EffectiveCountReceiver { get; set; }

    /// <summary>
    /// Ki = 0.1
    /// </summary>
    [ColumnInfo(Name = "0,1", ColumnNumber = 2)]
    public double Ki01 { get; set; }

    /// <summary>
    /// Ki = 0.15
    /// </summary>
    [ColumnInfo(Name = "0,15", ColumnNumber = 3)]
    public double Ki015 { get; set; }

    /// <summary>
    /// Ki = 0.2
    /// </summary>
    [ColumnInfo(Name = "0,2", ColumnNumber = 4)]
    public double Ki02 { get; set; }

    /// <summary>
    /// Ki = 0.3
    /// </summary>
    [ColumnInfo(Name = "0,3", ColumnNumber = 5)]
    public double Ki03 { get; set; }

    /// <summary>
    /// Ki = 0.4
    /// </summary>
    [ColumnInfo(Name = "0,4", ColumnNumber = 6)]
    public double Ki04 { get; set; }

    /// <summary>
    /// Ki = 0.5
    /// </summary>
    [ColumnInfo(Name = "0,5", ColumnNumber = 7)]
    public double Ki05 { get; set; }

    /// <summary>
    /// Ki = 0.6
    /// </summary>
    [ColumnInfo(Name = "0,6", ColumnNumber = 8)]
    public double Ki06 { get; set; }

    /// <summary>
    /// Ki = 0.7
    /// </summary>
    [ColumnInfo(Name = "0,7", ColumnNumber = 9)]
    public double Ki07 { get; set; }

    #endregion Public Properties
}
