using System.Collections.Immutable;

using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Куда можно передать сигналы.
/// </summary>
public interface ISignalTarget
{
    /// <summary>
    /// Куда передают: заголовок окна вопроса.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Передает сигналы и возвращает результат передачи.
    /// </summary>
    SignalTransfer Take(ImmutableArray<DeviceConnection> signals);

    /// <summary>
    /// Что передача унесет или добавит, не меняя ничего.
    /// </summary>
    SignalTransfer Preview(ImmutableArray<DeviceConnection> signals);
}
