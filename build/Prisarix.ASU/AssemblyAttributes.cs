// The Studio plug-in of ASU (PlugInSystem loads the assemblies that carry [assembly: AddIn]): the product's add-in. The library's
// own plug-in (build/Prisarix/AssemblyAttributes.cs) holds what every product shares and connects first.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix.ASU", typeof(Prisarix.ASU.AddIn.Hosting.AsuAddIn))]
