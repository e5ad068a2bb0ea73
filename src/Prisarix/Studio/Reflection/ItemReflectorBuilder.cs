using System;
using System.Reflection;
using Prisarix.Reflection;

namespace Prisarix.Studio.Reflection;

/// <summary>
/// Registers a reflection pass that describes every class marked <see cref="ItemSerializableAttribute"/>
/// for the item serializer: its registered name (the attribute's name, else the class name) and
/// its properties marked <see cref="ItemPropertySerializableAttribute"/>. The descriptions go into
/// <see cref="SerializableItemTypeCache"/>.
/// </summary>
public static class ItemReflectorBuilder
{
    public static void Build(IReflector reflector)
    {
        ITypeReflection reflection = reflector.AddAssemblyReflection().AddTypeReflection();
        reflection.AttributeType = typeof(ItemSerializableAttribute);
        reflection.ReflectAction += TypeReflectAction;
        reflection.PostReflectAction += TypePostReflectAction;
    }

    private static void TypeReflectAction(object? sender, ReflectionEventArgs<Type> e)
    {
        var type = e.ReflectionInfo;
        var attribute = (ItemSerializableAttribute)e.Attribute;
        var itemType = new SerializableItemType
        {
            Object = type,
            Name = string.IsNullOrEmpty(attribute.Name) ? type.Name : attribute.Name
        };

        // Properties marked on a base class or on an overridden property count too.
        foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Attribute.IsDefined(property, typeof(ItemPropertySerializableAttribute), true))
            {
                itemType.Properties.Add(property);
            }
        }

        e.Item = itemType;
    }

    private static void TypePostReflectAction(object? sender, ReflectionEventArgs<Type> e)
    {
        // A class is registered once, even when its assembly is reflected again.
        if (e.Item is SerializableItemType itemType && SerializableItemTypeCache.GetKitItemType(itemType.Object) == null)
        {
            SerializableItemTypeCache.Add(itemType);
        }
    }
}
