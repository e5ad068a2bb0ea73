namespace Prisarix.Electrica.GUI;

/// <summary>
/// Режим работы формы
/// </summary>
public enum TechnicalFormMode
{
    /// <summary>
    /// Можно изменять тех задания
    /// </summary>
    Edit,

    /// <summary>
    /// На форме можно только выбрать ТТ
    /// </summary>
    Select,

    // Members the callers name beyond the ones above.
    Simple
}
