/*
 * Reloads the user type mapping only when the IFC export version differs from the one last loaded,
 * so repeated calls under the same version cost one comparison.
 */
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcVersionSynchronizer : IIfcVersionSynchronizer
{
	private readonly IIfcExportVersionProvider _versionProvider;
	private readonly IIfcUserTypesPersistence _persistence;

	/// <summary>
	/// This is null until the first call, so the first EnsureCurrent always reloads.
	/// </summary>
	private IfcSupportVersions? _syncedVersion;

	public IfcVersionSynchronizer(IIfcExportVersionProvider versionProvider, IIfcUserTypesPersistence persistence)
	{
		Guard.ThrowIf.Argument.IsNull(versionProvider);
		Guard.ThrowIf.Argument.IsNull(persistence);

		_versionProvider = versionProvider;
		_persistence = persistence;
	}

	public void EnsureCurrent()
	{
		var currentVersion = _versionProvider.CurrentVersion;
		if (_syncedVersion == currentVersion)
		{
			return;
		}

		_persistence.ReloadMapping();
		// The version is recorded only after ReloadMapping returns, so if the reload throws, the
		// next call tries again.
		_syncedVersion = currentVersion;
	}
}
