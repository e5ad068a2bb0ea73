/*
 * Publishes licensing and product details into a module storage owned by native CwCenterCore.dll,
 * then starts protection of the application. All the work happens in the constructor. It fetches
 * the storage handle and writes the feature version, feature name, protection call count,
 * application name, application version and icon name from the injected information services. It
 * then adds the build number read from the executing assembly's file version, and only after that
 * calls ProtectPrisarixApp.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio.Utils;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Prisarix.Utils;
using CallingConvention = System.Runtime.InteropServices.CallingConvention;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Class whish stored protection information about actual cad.
/// This information should be stored separately in shared zone
/// providing ability to use this storage from CWCADSDK library
/// </summary>
[Component(AutoActivate = true)]
public sealed class CadProtectionManager
{
	/// <summary>
	/// Returns the native storage handle that every setter below takes as its first argument.
	/// </summary>
	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern nint AcrxCoreService_getModuleStorage();

	/// <summary>
	/// LPWStr passes each string to native code as a null-terminated UTF-16 wide string.
	/// </summary>
	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setFeatureVersion(
		nint storage,
		[MarshalAs(UnmanagedType.LPWStr)] string featureVersion);

	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setFeatureName(
		nint storage,
		[MarshalAs(UnmanagedType.LPWStr)] string featureName);

	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setApplicationName(
		nint storage,
		[MarshalAs(UnmanagedType.LPWStr)] string applicationName);

	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setApplicationVersion(
		nint storage,
		[MarshalAs(UnmanagedType.LPWStr)] string productVersion);

	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setBuildVersion(
		nint storage,
		[MarshalAs(UnmanagedType.LPWStr)] string buildVersion);

	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setCountLicProtection(
		nint storage,
		int count);

	[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWlModuleStorage_setApplicationIcon(
		nint storage,
		[MarshalAs(UnmanagedType.LPWStr)] string iconName);

	/// <summary>
	/// Initializes a new instance of the <see cref="CadProtectionManager"/> class.
	/// </summary>
	public CadProtectionManager
	(
		ICwProtectionManager cwProtectionManager,
		ICadProtectionInformation cadProtectionInformation,
		IApplicationInformation applicationInformation
	)
	{
		// Arguments are checked before any native call, so a null service throws without touching
		// the storage.
		Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
		Guard.ThrowIf.Argument.IsNull(cwProtectionManager, nameof(cwProtectionManager));
		Guard.ThrowIf.Argument.IsNull(cadProtectionInformation, nameof(cadProtectionInformation));

		var storage = AcrxCoreService_getModuleStorage();
		IWlModuleStorage_setFeatureVersion(storage, cadProtectionInformation.GetVersionName());
		IWlModuleStorage_setFeatureName(storage, cadProtectionInformation.GetFeatureName());
		IWlModuleStorage_setCountLicProtection(storage, cadProtectionInformation.GetProtectionCallCount());
		IWlModuleStorage_setApplicationName(storage, applicationInformation.ApplicationName);
		IWlModuleStorage_setApplicationVersion(storage, applicationInformation.ProductVersion);
		IWlModuleStorage_setApplicationIcon(storage, cadProtectionInformation.GetFeatureIconName());

		// Location names the file of this assembly, and its file version supplies the build
		// number.
		var assemblyPath = Assembly.GetExecutingAssembly().Location;
		Guard.ThrowIf.Variable.IsNull(assemblyPath, nameof(assemblyPath));

		var versionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
		IWlModuleStorage_setBuildVersion(storage, versionInfo.FileBuildPart.ToString());

		// Protection is started after every storage field is written, so it runs with the storage
		// already filled.
		cwProtectionManager.ProtectPrisarixApp();
	}
}
