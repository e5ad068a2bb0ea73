// The Studio plug-in of Heating (PlugInSystem loads the assemblies that carry [assembly: AddIn]): the product's add-in. The library's
// own plug-in (build/Prisarix/AssemblyAttributes.cs) holds what every product shares and connects first.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix.Heating", typeof(Prisarix.Heating.AddIn.HeatingAddIn))]
