using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Signals;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Строка требуемых устройством подключений: их название и количество.
/// </summary>
/// <param name="place">Куда встаёт строка.</param>
/// <param name="need">Подключения, которые требует устройство.</param>
/// <param name="signalTarget">Куда можно передвинуть сигналы этой строки.</param>
public sealed class ConnectionNeedTreeItem : SignalTypeTreeItem
{
    public ConnectionNeedTreeItem(SignalRowPlace place, ConnectionNeed need, ISignalTarget? signalTarget)
        : base(place, need, signalTarget)
    {
        // The base constructor receives the arguments before these checks run.
        Guard.ThrowIf.Argument.IsNull(place, nameof(place));
        Guard.ThrowIf.Argument.IsNull(need, nameof(need));
    }

    /// <summary>
    /// Shows the title and the connection count, for example a title followed by ": 4" for four
    /// connections.
    /// </summary>
    public override string Text => $"{Need.DisplayTitle()}: {Need.Connections.Length}";

    /// <summary>
    /// A new properties object is created on each call, so it reflects the current need.
    /// </summary>
    public override object? CreateProperties() => new ConnectionNeedProperties(Need);
}
