namespace Prisarix.Data;

/// <summary>
/// Тип фильтра
/// </summary>
public enum DataFilterType
{
    /// <summary>Отсутствует</summary>
    None,

    /// <summary>Равно</summary>
    Equals,

    /// <summary>Не равно</summary>
    NotEquals,

    /// <summary>Меньше</summary>
    LessThan,

    /// <summary>Больше</summary>
    MoreThan,

    /// <summary>Меньше либо равно</summary>
    LessOrEquals,

    /// <summary>Больше либо равно</summary>
    MoreOrEquals
}
