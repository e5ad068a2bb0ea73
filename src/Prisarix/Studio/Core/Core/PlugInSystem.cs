/*
 * Loads plug-ins by running a reflector over the Prisarix assemblies in dependency order. The
 * constructor registers an assembly reflection keyed to AddInAttribute. During LoadPlugins its
 * ReflectAction creates an IPlugIn for each reflected assembly. Its PostReflectAction then
 * initializes the plug-in's extensions, adds it to the shared PlugIns collection and connects it.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.Core.Core;

public sealed class PlugInSystem : ItemComposite, IPlugInSystem
{
    private readonly IReflector _reflector;
    private PlugInCollection _plugIns;

    public PlugInSystem(IReflector reflector)
    {
        _reflector = reflector;
        InitReflector();
    }

    /// <summary>
    /// Реализует загрузку плагинов.
    /// </summary>
    public void LoadPlugins()
    {
        // The builders prepare the reflector before StartReflection, and every Reflect call falls
        // between StartReflection and EndReflection.
        ReflectorBuilders.Build(_reflector);

        _reflector.StartReflection();

        IEnumerable<Assembly> assemblies = AssemblySortedByDependenciesBuilder.GetSortedByDependenciesAssemblies();
        ReflectAssemblies(assemblies);

        _reflector.EndReflection();
    }

    private void ReflectAssemblies(IEnumerable<Assembly> assemblies)
    {
        foreach (Assembly assembly in assemblies)
        {
            _reflector.Reflect(assembly);
        }
    }

    /// <summary>
    /// Возвращает коллекцию загруженных плагинов.
    /// </summary>
    public PlugInCollection PlugIns
    {
        // The collection is created on first read and then reused, so CreateItemCollection and the
        // IPlugInSystem view return the same instance.
        get { return _plugIns ?? (_plugIns = new PlugInCollection(this)); }
    }

    protected override IItemCollection<IItem> CreateItemCollection()
    {
        return PlugIns;
    }

    IItemCollection<IPlugIn> IPlugInSystem.PlugIns
    {
        get { return PlugIns; }
    }

    private void InitReflector()
    {
        IAssemblyReflection assemblyReflector = _reflector.AddAssemblyReflection();
        assemblyReflector.AttributeType = typeof(AddInAttribute);
        assemblyReflector.ReflectAction += AssemblyReflectAction;
        assemblyReflector.PostReflectAction += AssemblyPostReflectAction;
    }

    private void AssemblyReflectAction(object sender, ReflectionEventArgs<Assembly> e)
    {
        // The plug-in comes from the platform container and is stored in e.Item, which is where
        // the post-reflect step reads it back.
        IPlugIn plugIn = CwPlatform.ResolveNotNull<IPlugIn>();
        e.Item = (IItem)plugIn;
        plugIn.Assembly = e.ReflectionInfo;
    }

    private void AssemblyPostReflectAction(object sender, ReflectionEventArgs<Assembly> e)
    {
        PlugIn plugIn = e.Item as PlugIn;
        AddInAttribute attribute = e.Attribute as AddInAttribute;
        // Extensions are initialized before the plug-in joins PlugIns, and Connect runs only after
        // it is in the collection.
        plugIn.InitializeExtensions(attribute.Types);
        PlugIns.Add(plugIn);

        plugIn.Connect();
    }
}
