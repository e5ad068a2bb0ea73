/*
 * Runs the license checkout by calling a function exported from a native library. It passes the
 * feature and version names from ICadProtectionInformation together with the two callbacks. The
 * function pointer is resolved on first use and cached for later calls. The native call happens
 * only in builds where the RELEASE symbol is defined; in other builds CheckLicense only validates
 * its arguments, and no callback runs.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Prisarix.SelreLio;

[Component]
public sealed class LicensePlatformInvoke: ILicensePlatformInvoke
{
    private const string FlexLibraryName = "FlexLM.dll";
    private readonly ICadProtectionInformation _cadProtectionInformation;

    public LicensePlatformInvoke(ICadProtectionInformation cadProtectionInformation)
    {
        Guard.ThrowIf.Argument.IsNull(cadProtectionInformation, nameof(cadProtectionInformation));

        _cadProtectionInformation = cadProtectionInformation;
    }

    public void CheckLicense(OnLicenseFailedCallback callback, OnLicenseInformationCallback informationCallback)
    {
        Guard.ThrowIf.Argument.IsNull(callback, nameof(callback));
        Guard.ThrowIf.Argument.IsNull(informationCallback, nameof(informationCallback));

        CheckLicenseRelease(callback, informationCallback);
    }

    /// <summary>
    /// Calls to this method are removed at compile time unless RELEASE is defined, so it must stay
    /// void. When the call is removed, the caller gets no callbacks and any collecting object keeps
    /// its defaults.
    /// </summary>
    [Conditional("RELEASE")]
    private void CheckLicenseRelease(OnLicenseFailedCallback callback, OnLicenseInformationCallback informationCallback)
    {
        string featureName = _cadProtectionInformation.GetFeatureName();
        string versionName = _cadProtectionInformation.GetVersionName();

        PrisarixCheckOutFeatureExPtr(featureName, versionName, callback, informationCallback);
    }

    private PrisarixCheckOutFeatureExDelegate? _PrisarixCheckOutFeatureExPtr;

    private PrisarixCheckOutFeatureExDelegate PrisarixCheckOutFeatureExPtr
    {
        // Resolves the export on first access. If resolution throws, nothing is cached, and the
        // next access tries again.
        get { return _PrisarixCheckOutFeatureExPtr ?? (_PrisarixCheckOutFeatureExPtr = FindPrisarixCheckOutFeatureExDelegate()); }
    }

    private static PrisarixCheckOutFeatureExDelegate FindPrisarixCheckOutFeatureExDelegate()
    {
        // A zero handle means the library could not be loaded, which is reported as
        // FileNotFoundException; a missing export is reported as MissingMethodException.
        IntPtr moduleHandle = NativeMethods.LoadLibrary(FlexLibraryName);

        if (moduleHandle == IntPtr.Zero)
        {
            throw new FileNotFoundException("Can't find library FlexLM.dll");
        }

        IntPtr functionPtr = NativeMethods.GetProcAddress(moduleHandle, "PrisarixCheckOutFeatureEx");

        if (functionPtr == IntPtr.Zero)
        {
            throw new MissingMethodException("Can't find proc address");
        }

        // Wraps the raw export as a managed delegate. Its parameter marshalling and Cdecl
        // convention must match the native function exactly for the call to pass its arguments
        // correctly.
        return (PrisarixCheckOutFeatureExDelegate)Marshal.GetDelegateForFunctionPointer(functionPtr, typeof(PrisarixCheckOutFeatureExDelegate));
    }

    /// <summary>
    /// PrisarixCheckOutFeatureEx import function prototype
    /// </summary>
    /// <param name="featureName">The name of feature</param>
    /// <param name="versionName">Version of application</param>
    /// <param name="checkCallback">On fail callback function</param>
    /// <param name="licenseInformationCallback">Flex information callback</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void PrisarixCheckOutFeatureExDelegate(
        [MarshalAs(UnmanagedType.LPStr), In] string featureName,
        [MarshalAs(UnmanagedType.LPStr), In] string versionName,
        [MarshalAs(UnmanagedType.FunctionPtr)] OnLicenseFailedCallback checkCallback,
        [MarshalAs(UnmanagedType.FunctionPtr)] OnLicenseInformationCallback licenseInformationCallback);

    /// <summary>
    /// On license failed callback for export
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnLicenseFailedCallback(int code);
    /// <summary>
    ///On license information callback for export
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int OnLicenseInformationCallback(int code, nint pData);
}
