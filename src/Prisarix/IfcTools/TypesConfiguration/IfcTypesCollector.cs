/*
 * Scans every loaded type to list each concrete IFC4 product with the IFC type classes or
 * PredefinedType values it can take. Types from the Xbim.Ifc2x3 assembly are kept aside in a name
 * lookup that GetIfc2X3Type serves. Among the other types, those ending in "Type" go into a name
 * lookup. For each product, sorted by full name, the companion "<Name>Type" is sought: if found,
 * its concrete subtypes (and itself when abstract) become the variants; otherwise the names of the
 * product's PredefinedType enum are used. GetIfc2X3Type returns nothing useful until CollectTypes
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Extensions;

namespace Prisarix.IfcTools.TypesConfiguration
{
    internal sealed class IfcTypesCollector
    {
        /// <summary>
        /// Keyed by simple type name; the first type seen with a given name is kept and later ones
        /// are ignored.
        /// </summary>
        private readonly Dictionary<string, Type> _ifc2X3Types = new Dictionary<string, Type>();

        private void AddIfc2X3Type(Type type)
        {
            if (_ifc2X3Types.ContainsKey(type.Name))
                return;

            _ifc2X3Types.Add(type.Name, type);
        }

        public ReadOnlyCollection<IfcTypeAllPossibleTypes> CollectTypes()
        {
            // Reset on each collection so the lookup reflects only the latest scan.
            _ifc2X3Types.Clear();
            List<IfcTypeAllPossibleTypes> result = new List<IfcTypeAllPossibleTypes>();

            List<Type> allIfcTypes = AppDomain.CurrentDomain.GetTypes().ToList();
            Dictionary<string, Type> allTypesDict = new Dictionary<string, Type>();

            foreach (Type type in allIfcTypes)
            {
                // Ifc2X3 types are excluded from both the companion lookup and the product list,
                // so results are always IFC4 classes.
                if (type.Assembly.FullName.Contains("Xbim.Ifc2x3"))
                {
                    AddIfc2X3Type(type);
                    continue;
                }

                string typeName = type.Name;

                if (typeName.EndsWith("Type"))
                {
                    // TryAdd keeps the first type for a simple name, so a later type with the same
                    // name from another assembly is ignored.
                    allTypesDict.TryAdd(typeName, type);
                }
            }

            var types = allIfcTypes.Where(t => !t.IsAbstract && typeof(Xbim.Ifc4.Kernel.IfcProduct).IsAssignableFrom(t)).ToList();
            types.Sort(new IfcTypeComparer());

            foreach (Type item in types)
            {
                Type? baseType;
                // For example, product IfcWall looks for a type named IfcWallType.
                string baseTypeName = item.Name + "Type";
                List<Type> variantsTypes = new List<Type>();
                allTypesDict.TryGetValue(baseTypeName, out baseType);

                if (baseType != null)
                {
                    //баз. op может быть не абстрактным
                    if (baseType.IsAbstract)
                    {
                        // A non-abstract base is not added here because the query below already
                        // includes it, since a type is assignable from itself.
                        variantsTypes.Add(baseType);
                    }

                    variantsTypes.AddRange(allIfcTypes.Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract));
                    result.Add(new IfcTypeAllPossibleTypes(item, variantsTypes));
                }
                else
                {
                    // With no companion type, variants stay empty and the enum names are listed
                    // instead; a product without a PredefinedType enum gets an empty list.
                    var enumValues = GetPredefinedTypeEnumValues(item);
                    result.Add(new IfcTypeAllPossibleTypes(item, variantsTypes, enumValues));
                }
            }

            return result.AsReadOnly();
        }

        public Type? GetIfc2X3Type(Type? ifcType)
        {
            if (ifcType is null)
                return null;

            // Matches by simple name, so IFC4 IfcWall maps to the Ifc2x3 class named IfcWall; the
            // result is null when no such class was collected.
            _ifc2X3Types.TryGetValue(ifcType.Name, out Type? type);

            return type;
        }

        private static IReadOnlyList<string> GetPredefinedTypeEnumValues(Type ifcType)
        {
            PropertyInfo? property = FindProperty(ifcType, "PredefinedType");

            if (property is null)
                return Array.Empty<string>();

            Type enumType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;

            if (enumType.IsEnum)
                return Enum.GetNames(enumType);

            return Array.Empty<string>();
        }

        private static PropertyInfo? FindProperty(Type type, string propertyName)
        {
            var property = type.GetProperty(propertyName);

            if (property != null)
                return property;

            return type.GetInterfaces()
                .Select(i => i.GetProperty(propertyName))
                .FirstOrDefault(p => p is not null);
        }
    }
}
