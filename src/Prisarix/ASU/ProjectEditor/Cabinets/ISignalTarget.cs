using System.Collections.Immutable;

using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     A cabinet, a module or a controller the detached signals are transferred into.
/// </summary>
public interface ISignalTarget
{
    /// <summary>
    ///     Its title, as it is shown to the operator.
    /// </summary>
    string Title { get; }

    /// <summary>
    ///     Takes the given signals in and tells what was done.
    /// </summary>
    SignalTransfer Take(ImmutableArray<DeviceConnection> signals);

    /// <summary>
    ///     Tells what will be done to the given signals, without changing them.
    /// </summary>
    SignalTransfer Preview(ImmutableArray<DeviceConnection> signals);
}
