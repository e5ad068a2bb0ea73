using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Reflection;

namespace Prisarix.Electrica;

/// <summary>
/// Объект который умеет считать потери через фильтр
/// </summary>
public interface IElBoardFilter
{
    #region Свойства для расчета филтров

    /// <summary>
    /// Supplies the calculation mode (SP, RTM or TEP) and the section indices used by the filter
    /// loss calculation.
    /// </summary>
    IElSettingsProvider ElSettingsProvider
    {
        get;
    }

    BoardInputType BoardInputType
    {
        // Расположение входа

        get;
    }

    bool IsTransformerUpConnection
    {
        // Подключение входа к трансформатору сверху

        get;
    }

    bool IsBoardUpConnection
    {
        // Подключение входа к щиту сверху

        get;
    }

    /// <summary>
    /// Tells whether the voltage drop, delta-U, is taken into account when the filter losses are
    /// calculated.
    /// </summary>
    bool IsDeltaU
    {
        // Используется ли дельта-U

        get;
    }
    #endregion
}

/// <summary>
/// Сложный щит
/// </summary>
public interface IElComplexBoard : IElBoardFilter
{
    #region Свойства для фильтра

    /// <summary>
    /// Является ли щит КТП
    /// </summary>
    bool IsKTP
    {
        get;
    }

    #endregion
}
