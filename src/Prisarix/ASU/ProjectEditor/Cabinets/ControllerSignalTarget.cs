using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Подача в <see cref="DbAsuCabinetDevice">устройство</see>. Соединяет сигналы через <see cref="CabinetWiring">монтаж</see> шкафа.
/// </summary>
/// <param name="wiring">Монтаж шкафа, в роли которого предлагается соединение.</param>
/// <param name="controller">Устройство, в которое включается монтаж.</param>
/// <param name="aim">Разъём, к которому должен пристраиваться предлагаемый сигнал устройства.</param>
internal sealed class ControllerSignalTarget(CabinetWiring wiring, DbAsuCabinetDevice controller, DropAim aim = default) : ISignalTarget
{
    /// <summary>
    /// Монтаж шкафа, в роли которого предлагается соединение.
    /// </summary>
    private readonly CabinetWiring _wiring = Guard.ThrowIf.Argument.IsNull(wiring);

    /// <summary>
    /// Устройство, в которое включается монтаж.
    /// </summary>
    private readonly DbAsuCabinetDevice _controller = Guard.ThrowIf.Argument.IsNull(controller);

    /// <summary>
    /// Разъём, к которому должен пристраиваться предлагаемый сигнал устройства.
    /// </summary>
    private readonly DropAim _aim = aim;

    /// <summary>
    /// Представление устройства, чьё соединение предлагается.
    /// </summary>
    public string Title => _controller.Title();

    /// <summary>
    /// Устанавливает совокупность <paramref name="signals"/> сигналов в качестве соединения устройств.
    /// </summary>
    /// <param name="signals">Совокупность сигналов устройств, которые предлагается соединить.</param>
    /// <returns>Результат соединения.</returns>
    public SignalTransfer Take(ImmutableArray<DeviceConnection> signals)
        => _wiring.Connect(signals, _controller, _aim);

    /// <summary>
    /// Предварительный просмотр установки <paramref name="signals"/> сигналов в качестве соединения устройств.
    /// </summary>
    /// <param name="signals">Совокупность сигналов устройств, которые предлагается соединить.</param>
    /// <returns>Результат предварительного просмотра соединения.</returns>
    public SignalTransfer Preview(ImmutableArray<DeviceConnection> signals)
        => _wiring.PreviewConnect(signals, _controller, _aim);
}
