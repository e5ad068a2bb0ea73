using System.Windows.Forms;

namespace Prisarix.Studio.Core.Solution.ViewModels;

/// <summary>
/// Результат предупреждения о создании нового проекта.
/// </summary>
public enum NewVersionNotificationResult
{
    /// <summary>
    /// Продолжить действие.
    /// </summary>
    Continue,

    /// <summary>
    /// Продолжить действие и перенести файлы базы данных в подпапку Original.
    /// </summary>
    CopyOriginal,

    /// <summary>
    /// Отменить действие.
    /// </summary>
    Cancel,
}
