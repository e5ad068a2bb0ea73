// The Studio plug-in of OPS (PlugInSystem loads the assemblies that carry [assembly: AddIn]): the product's add-in. The library's
// own plug-in (build/Prisarix/AssemblyAttributes.cs) holds what every product shares and connects first.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix.OPS", typeof(Prisarix.OPS.AddIn.Modul.OpsAddIn))]
