using System;

namespace Prisarix.CAE.Project._3DModel;

public sealed partial class Generate3DToCadLib
{
    /// <summary>
    /// The managed database module of the civil host, loaded only when the host runs as that product.
    /// </summary>
    private const string C3dModuleName = "AeccDbMgd.dll";

    /// <summary>
    /// The CadLib enablers module that serves the publishing palette inside the CAD host.
    /// </summary>
    private const string EnablersModuleName = "CadLibEnablers.dll";

    /// <summary>
    /// Whether the CAD host runs with the civil modules loaded into this process.
    /// </summary>
    private static bool IsC3dLoaded => IsModuleLoaded(C3dModuleName);

    /// <summary>
    /// Whether the CadLib enablers are already loaded into this process.
    /// </summary>
    private static bool IsEnablersLoaded => IsModuleLoaded(EnablersModuleName);

    /// <summary>
    /// Asks the process for the module's handle without loading it: a zero handle means it is not loaded.
    /// </summary>
    private static bool IsModuleLoaded(string moduleName) => GetModuleHandle(moduleName) != IntPtr.Zero;
}
