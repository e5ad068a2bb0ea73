using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Assistant.Catalog;

public static partial class InstallationNames
{
    /// <summary>
    /// The installation under its catalog name; the name is trimmed and compared without case.
    /// </summary>
    /// <exception cref="ToolFailure">No installation has the name; the failure lists the names there are.</exception>
    public static AsuDeviceInstallation Parse(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        foreach (var pair in Names)
        {
            if (string.Equals(pair.Value, name.Trim(), StringComparison.OrdinalIgnoreCase))
                return pair.Key;
        }

        throw new ToolFailure("invalid_argument", $"Unknown installation '{name}'",
            Names.Select(pair => pair.Value).ToImmutableArray());
    }
}
