namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

/// <summary>
/// Where the device of a connector hangs: the title of the host controller and the label of its port that the module
/// takes; <see cref="None"/> for a device that hangs on nothing.
/// </summary>
/// <param name="Title">The title of the host controller.</param>
/// <param name="PortLabel">The label of the host's port.</param>
public sealed record ConnectorHost(string Title, string PortLabel)
{
    /// <summary>No host: the connector's device stands by itself.</summary>
    public static ConnectorHost None { get; } = new(string.Empty, string.Empty);
}
