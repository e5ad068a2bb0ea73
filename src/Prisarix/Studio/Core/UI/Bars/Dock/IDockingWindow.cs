namespace Prisarix.Studio.Core.UI.Bars.Dock;

/// <summary>
/// Пристыковываемое окно панели.
/// </summary>
internal interface IDockingWindow
{
    /// <summary>
    /// Показано ли окно в хосте стыковки
    /// </summary>
    bool Visible { get; }
}
