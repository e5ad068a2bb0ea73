// The library's own assembly attributes, which each part's assembly of the program declares for itself and this
// single library declares once for all of them:
// - the Studio's plug-in (PlugInSystem loads the assemblies that carry [AddIn], and makes the listed extensions
//   their plug-in): the Studio's own extensions first, then the data, the CAE platform and the products, as their
//   assemblies depend on one another;
// - the symbol (UGO) assembly that the CAD installs with the plug-in (AcadAssemblyInstallerManager reads
//   [UgoAssembly] on each plug-in's assembly): the library itself, named from the Mod folder of its install path.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix", new[]
{
    typeof(Prisarix.Data.AddIn),
    typeof(Prisarix.CAE.Project.CaeAddin),
    typeof(Prisarix.Electrica.AddIn.ElectricaAddIn),
    typeof(Prisarix.SCS.AddIn.ScsAddIn),
    typeof(Prisarix.OPS.AddIn.Modul.OpsAddIn),
    typeof(Prisarix.Heating.AddIn.HeatingAddIn),
    typeof(Prisarix.ASU.AddIn.Hosting.AsuAddIn),
    typeof(Prisarix.CAE.AiBridge.AiBridgeExtension),
    typeof(Prisarix.ASU.AiBridge.AiBridgeExtension),
    typeof(Prisarix.Studio.Core.SplashExtension),
    typeof(Prisarix.Studio.Solution.WorkspaceExtension),
    typeof(Prisarix.Studio.Core.UI.UIExtension),
})]
[assembly: Prisarix.Acad.UgoAssembly("../Prisarix.dll")]
