/*
 * Supplies the IFC export version by reading it from the common system settings on every access,
 * so a changed setting is seen on the next read.
 */
using Prisarix.CAE;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Utils;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcExportVersionProvider : IIfcExportVersionProvider
{
    private readonly ICommonSystemSettings _systemSettings;

    public IfcExportVersionProvider(ICommonSystemSettings systemSettings)
    {
        Guard.ThrowIf.Argument.IsNull(systemSettings, nameof(systemSettings));
        _systemSettings = systemSettings;
    }

    public IfcSupportVersions CurrentVersion => _systemSettings.SystemSettings.IfcVersion;
}
