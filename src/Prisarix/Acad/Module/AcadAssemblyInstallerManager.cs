/*
 * Installs the UGO assemblies that a given assembly names through UgoAssemblyAttribute.
 * InstallAssembly reads every such attribute, inherited ones included, and resolves each path
 * under the Mod subfolder of the install path. It loads each assembly at most once per file
 * location and hands it to the data-bank component together with a net shared by the whole call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.Acad.Net;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component]
public sealed class AcadAssemblyInstallerManager : IAcadAssemblyInstallerManager {
    private readonly IAcadNetFactory _netFactory;
    private readonly IUgoDataBankComponentUgoAssemblyInstaller _ugoDataBankComponent;
    private readonly IGlobVarsService _acadServicesGlobVars;

    public AcadAssemblyInstallerManager(IAcadNetFactory netFactory,
        IUgoDataBankComponentUgoAssemblyInstaller ugoDataBankComponent, IGlobVarsService acadServicesGlobVars) {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(ugoDataBankComponent);
        Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars);

        _netFactory = netFactory;
        _ugoDataBankComponent = ugoDataBankComponent;
        _acadServicesGlobVars = acadServicesGlobVars;
    }

    public void InstallAssembly(Assembly assembly) {
        // The net is created even when the assembly carries no attributes, and all attributes of
        // one call share it.
        IAcadNet net = _netFactory.NewNet();
        var ugoAssemblyAttributes = (UgoAssemblyAttribute[])assembly.GetCustomAttributes(typeof(UgoAssemblyAttribute), true);
        foreach (UgoAssemblyAttribute attr in ugoAssemblyAttributes) {
            InstallUgoAssembly(net, attr);
        }
    }

    private static Assembly LoadAssemblyFrom(string path) {
        // An assembly already loaded from the same file, with paths compared ignoring case, is
        // reused instead of being loaded again; dynamic assemblies are skipped because they have
        // no file location to compare.
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
            if (asm is AssemblyBuilder || asm.IsDynamic) {
                continue;
            }

            if (string.Equals(asm.Location, path, StringComparison.OrdinalIgnoreCase)) {
                return asm;
            }
        }
        try {
            return Assembly.LoadFrom(path);
        }
        catch (FileLoadException e) {
            // Only FileLoadException is wrapped, with the path as the message; other load errors,
            // such as a missing file, propagate unchanged.
            throw new Exception(path, e);
        }
    }

    private void InstallUgoAssembly(IAcadNet net, UgoAssemblyAttribute attr) {
        string path = PathCombiner.Combine(_acadServicesGlobVars.InstallPath, @"Mod", attr.Path);
        Assembly tempAssembly = LoadAssemblyFrom(path);
        _ugoDataBankComponent.InstallUgoAssembly(net, tempAssembly);
    }
}
