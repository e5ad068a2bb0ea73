using Prisarix.CAE.Model.TableService;

namespace Prisarix.SP130;

/// <summary>
/// Per-building settings that select which code tables and coefficients apply.
/// </summary>
public interface ISpShell
{
    /// <summary>
    ///     Building type {@link BuildingTypeEnum}
    /// </summary>
    BuildingTypeEnum BuildingType { get; }

    /// <summary>
    ///     Таблица 6.11П. В связи с разделением таблиц на основные и дополнительные,
    ///     добавлена спецификация для классификации
    /// </summary>
    SpBuildingT11 BuildingT11 { get; }

    /// <summary>
    ///     Коэффициент приведения нагрузок осветительных и силовых электроприемников квартир
    ///     к вводу в здание в целом. Таблица 6.6
    ///     NTP_KC – NagruzkasTablePredefined_KC
    /// </summary>
    double NtpKc { get; }

    /// <summary>
    ///     Коэффициент допустимой неравномерности, определяемой как отношение максимальной мощности,
    ///     нагружающей одну фазу, к средней мощности трех фаз (Кн.max).
    ///     Таблица 6.7
    /// </summary>
    double MaxPhaseAllowedDisbalance { get; }
}
