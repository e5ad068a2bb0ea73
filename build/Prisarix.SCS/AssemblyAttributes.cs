// The Studio plug-in of SCS (PlugInSystem loads the assemblies that carry [assembly: AddIn]): the product's add-in. The library's
// own plug-in (build/Prisarix/AssemblyAttributes.cs) holds what every product shares and connects first.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix.SCS", typeof(Prisarix.SCS.AddIn.ScsAddIn))]
