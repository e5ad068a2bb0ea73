using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Solution.Commands;

/// <summary>
/// Обновление представления активного документа.
/// </summary>
public sealed class UpdateViewCommand : ICommand
{
    /// <summary>
    /// Цель выполнения этой команды.
    /// </summary>
    public object Target
    {
        // Takes no target; the setter discards any value.
        get { return null; }
        set { }
    }

    /// <summary>
    /// Поддерживается ли команда в данный момент.
    /// </summary>
    public bool Supported
    {
        // Do dereferences ActiveDocument without a check, so callers must test Supported first.
        get { return Studio.Instance.ActiveDocument != null; }
    }

    /// <summary>
    /// Команда видна пользователю.
    /// </summary>
    public bool IsVisible
    {
        get { return true; }
    }

    /// <summary>
    /// Команда доступна пользователю.
    /// </summary>
    public bool Enabled
    {
        // Enabled is always true, so availability rests only on Supported.
        get { return true; }
    }

    /// <summary>
    /// Выполняет команду.
    /// </summary>
    public void Do()
    {
        IDocument document = Studio.Instance.ActiveDocument;
        document.UpdateViews();
    }
}
