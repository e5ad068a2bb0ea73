/*
 * Registers an IFC special (type) object for a model, and separately sets a product's
 * PredefinedType enum by name through reflection. ApplySpecialType wraps the given type with
 * IfcProductTypeInfo.From and hands it, with the model and object, to a registry owned by this
 * instance; Clear empties that registry. ApplyPredefinedTypeValue is static and does not touch the
 * registry. It returns silently, changing nothing, when the property is missing, is not an enum,
 * or the name does not parse.
 */
using System;
using System.Reflection;
using Prisarix.CAE.Project.Ifc;
using Xbim.Common;

namespace Prisarix.IfcTools
{
    /// <summary>
    /// Применяет ifc-спецтип предопределенному типу.
    /// </summary>
    internal sealed class IfcSpecialTypeApplier
    {
        /// <summary>
        /// Each applier has its own registry, so Clear affects only what this instance registered.
        /// </summary>
        private readonly IfcSpecialTypeRegistry _ifcSpecialTypeRegistry = new IfcSpecialTypeRegistry();

        public void ApplySpecialType(IIfcModelDecorator model, Type specialType, Xbim.Ifc4.Interfaces.IIfcObject ifcObject)
        {
            _ifcSpecialTypeRegistry.Register(model, IfcProductTypeInfo.From(specialType), ifcObject);
        }

        /// <summary>
        /// Для объектов с именем property PredefinedType (например, IfcActuator) устанавливает значение
        /// enum, соответствующее имени (например, SENSOR).
        /// </summary>
        public static void ApplyPredefinedTypeValue(IPersist ifcObject, string enumValueName)
        {
            // Looked up on the runtime type first, then on its interfaces, so a PredefinedType
            // declared only on an interface is still found.
            PropertyInfo property = FindProperty(ifcObject.GetType(), "PredefinedType");

            if (property == null)
                return;

            // A nullable enum such as SomeEnum? is unwrapped to SomeEnum before the IsEnum check;
            // a plain enum type is returned unchanged by the ?? fallback.
            Type enumType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;

            if (!enumType.IsEnum)
                return;

            if (TryParseEnum(enumType, enumValueName, out object value))
            {
                property.SetValue(ifcObject, value);
            }
        }

        public void Clear()
        {
            _ifcSpecialTypeRegistry.Clear();
        }

        /// <summary>
        /// Enum.TryParse(Type, string, bool, out object) of newer .NET: the name is matched ignoring
        /// case; false for a null, empty or unknown name.
        /// </summary>
        private static bool TryParseEnum(Type enumType, string name, out object value)
        {
            value = null;
            if (string.IsNullOrWhiteSpace(name))
                return false;
            try
            {
                // With ignoreCase true, "sensor" and "SENSOR" both yield the same member.
                value = Enum.Parse(enumType, name, true);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static PropertyInfo FindProperty(Type type, string propertyName)
        {
            // Type.GetProperty matches only public instance or static members, by exact name.
            PropertyInfo property = type.GetProperty(propertyName);

            if (property != null)
                return property;

            // Interfaces are checked in GetInterfaces order and the first one declaring the
            // property wins.
            foreach (Type interfaceType in type.GetInterfaces())
            {
                PropertyInfo ip = interfaceType.GetProperty(propertyName);

                if (ip != null)
                    return ip;
            }

            return null;
        }
    }
}
