// The library's own assembly attributes, which each part's assembly of the program declares for itself and this
// single library declares once for all of them:
// - the Studio's plug-in (PlugInSystem loads the assemblies that carry [AddIn], and makes the listed extensions their
//   plug-in): what every product shares, the data, the CAE platform, the AI bridges, then the Studio's own extensions.
//   Each product is an application of its own: its add-in is the plug-in of the product's own assembly
//   (build/Prisarix.Electrica, .SCS, .OPS, .Heating, .ASU), of which the CAD loads the one it starts; that plug-in loads
//   after this one (the plug-ins load in the order of their assemblies' names). One plug-in connects its extensions in
//   this order and stops at the first that throws; the Studio's window extension comes last, as under Mono its WPF main
//   window is not built.
// - the symbol (UGO) assembly that the CAD installs with the plug-in (the CAE add-in's start hands each plug-in's
//   assembly to AcadAssemblyInstallerManager, which reads [UgoAssembly]): the library itself, named from the Mod folder
//   of its install path.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix", new[]
{
    typeof(Prisarix.Data.AddIn),
    typeof(Prisarix.CAE.Project.CaeAddin),
    typeof(Prisarix.CAE.AiBridge.AiBridgeExtension),
    typeof(Prisarix.ASU.AiBridge.AiBridgeExtension),
    typeof(Prisarix.Studio.Core.SplashExtension),
    typeof(Prisarix.Studio.Solution.WorkspaceExtension),
    typeof(Prisarix.Studio.Core.UI.UIExtension),
})]
[assembly: Prisarix.Acad.UgoAssembly("../Prisarix.dll")]
