using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems;

/// <summary>
/// Элемент дерева на всплывающей панели управления, отображающей "огни оповещателя"
/// </summary>
public interface IOpsNotifierTreeFloatingPpItem
{
    /// <summary>
    /// Оповещатель
    /// </summary>
    IOpsNotifier Notifier { get; }
}
