using System;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Properties of a connector point on a controller, as shown in the properties grid.
/// </summary>
public sealed class ConnectorProperties
{
    private readonly Connector _connector;
    private readonly string _hostPortLabel;

    public ConnectorProperties(Connector connector, string hostPortLabel)
    {
        // The label must be present, though it may be empty; the connector itself is not checked.
        ArgumentNullException.ThrowIfNull(hostPortLabel);

        _connector = connector;
        _hostPortLabel = hostPortLabel;
    }
}
