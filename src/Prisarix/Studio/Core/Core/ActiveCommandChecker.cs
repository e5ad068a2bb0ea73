using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core.Core;

/// <summary>
/// Класс отвечает за определение того, процесса выполнения команды з AutoCAD'a. 
/// </summary>
[Component(AutoActivate = true)]
public sealed class ActiveCommandChecker : IActiveCommandChecker
{
    /// <summary>
    /// Инициализация класса.
    /// </summary>
    public ActiveCommandChecker(ICadCommandChecker cadCommandChecker)
    {
        // Subscribes to the CAD start and end events; the handlers are never removed, so this
        // instance lives as long as the checker it subscribes to.
        Guard.ThrowIf.Argument.IsNull(cadCommandChecker, nameof(cadCommandChecker));

        cadCommandChecker.StartCommandEvent += (sender, args) => RaiseStartCommand();
        cadCommandChecker.EndCommandEvent += (sender, args) => RaiseEndCommand();
    }

    /// <summary>
    /// Возвращает true если в данный момент выполняется команда в AutoCAD'е.
    /// </summary>
    public bool IsCommandActive { get; private set; }

    private void RaiseStartCommand()
    {
        // Stays true until an end event arrives, so a missed end event leaves it set.
        IsCommandActive = true;
    }

    private void RaiseEndCommand()
    {
        IsCommandActive = false;
    }
}
