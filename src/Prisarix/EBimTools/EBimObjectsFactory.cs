/*
 * Sends each building-model object to the element factory registered for its type. The constructor
 * reads the EBimElementFactory attribute of each factory and maps the attribute's type to that
 * factory. Create skips virtual objects and picks the first mapped type that the object's runtime
 * type is assignable to. It then invokes that factory's AddElement method by reflection. Any
 * exception becomes an error entry in the model builder, not a thrown error.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.EBimTools.Attributes;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.EBimTools;

[Component]
public sealed class EBimObjectsFactory : IEBimObjectFactory
{
    private readonly Dictionary<Type, IEBimElementFactoryBase> _factories = new Dictionary<Type, IEBimElementFactoryBase>();

    public EBimObjectsFactory(IReadOnlyList<IEBimElementFactoryBase> factories)
    {
        Guard.ThrowIf.Argument.IsNull(factories, nameof(factories));
        foreach (IEBimElementFactoryBase factory in factories)
        {
            EBimElementFactoryAttribute attribute = factory.GetType().GetCustomAttribute<EBimElementFactoryAttribute>();
            if (attribute != null)
            {
                // Factories without the attribute are dropped, and two factories naming the same
                // type make Add throw.
                this._factories.Add(attribute.Type, factory);
            }
        }
    }

    public void Create(IBuildingModelObject buildingModelObject, IAcadNet net, EBimModelBuilder modelBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(buildingModelObject, nameof(buildingModelObject));
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(modelBuilder, nameof(modelBuilder));
        try
        {
            if (buildingModelObject.Virtual)
            {
                return;
            }

            Type objectType = buildingModelObject.GetType();
            // When both a base type and a derived type match, the winner depends on the
            // dictionary's enumeration order.
            foreach (KeyValuePair<Type, IEBimElementFactoryBase> factory in this._factories)
            {
                if (factory.Key.IsAssignableFrom(objectType))
                {
                    // Looked up by name only. Several public AddElement overloads make GetMethod
                    // throw, which lands in the catch below.
                    MethodInfo method = factory.Value.GetType().GetMethod("AddElement");
                    if (method != null)
                    {
                        method.Invoke(factory.Value, new object[] { buildingModelObject, net, modelBuilder });
                    }

                    // Returns after the first match even when no AddElement method was found, so
                    // the object adds nothing.
                    return;
                }
            }
        }
        catch
        {
            // The error names the owner object's title, or is left blank when no owner object is
            // opened.
            IAcadObject owner = net.OpenObject(buildingModelObject.Owner);
            modelBuilder.AddError($"{PrisarixEBimToolsLocalizationDictionary.ОшибкаСозданияОбъекта.GetLocalizedString()}: '{owner?.TitleName ?? string.Empty}'");
        }
    }
}
