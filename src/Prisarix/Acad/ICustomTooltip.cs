namespace Prisarix.Acad;

/// <summary>
/// Кастомизированная компановка текста.
/// </summary>
public interface ICustomTooltip
{
    #region Properties

    /// <summary>
    /// Кастомизированный текст.
    /// </summary>
    string Tooltip { get; set; }

    #endregion Properties
}
