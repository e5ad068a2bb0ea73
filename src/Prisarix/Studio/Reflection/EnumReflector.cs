/*
 * Registers reflection of public static fields marked with EnumValueAttribute. Each such field's
 * value is then recorded in the EnumManager of the field's reflected type, with the attribute's
 * title.
 */
using System;
using System.Reflection;
using Prisarix.Reflection;

namespace Prisarix.Studio.Reflection;

public static class EnumReflector
{
    public static void Build(IReflector reflector)
    {
        ITypeReflection reflection = reflector.AddAssemblyReflection().AddTypeReflection();
        IFieldReflection fieldReflection = reflection.AddFieldReflection();
        fieldReflection.AttributeType = typeof(EnumValueAttribute);
        fieldReflection.ReflectAction += FieldReflectAction;
        fieldReflection.Binding = BindingFlags.Static | BindingFlags.Public;
    }

    private static void FieldReflectAction(object? sender, ReflectionEventArgs<FieldInfo> e)
    {
        Type? reflectedType = e.ReflectionInfo.ReflectedType;
        Guard.ThrowIf.Variable.IsNull(reflectedType, nameof(reflectedType));
            
        EnumManager manager = EnumManager.GetEnumManager(reflectedType);

        object? enumValue = e.ReflectionInfo.GetValue(null);
        // A value is added only if the manager lacks it, so reflecting the same field twice adds
        // no duplicate.
        if (manager.GetEnumItem(enumValue) == null)
        {
            EnumValueAttribute attribute = (EnumValueAttribute)e.Attribute;
            manager.Values.Add(new EnumManager.EnumItem((Enum)enumValue, attribute.Title));
        }
    }
}
