/*
 * Immutable description of one IFC object type with its allowed special types and enum values. The
 * inputs are copied into read-only lists on construction. The two-argument form passes an empty
 * enum value list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.CAE.Project.Ifc
{
    public sealed class IfcTypeAllPossibleTypes
    {
        public IfcTypeAllPossibleTypes(Type obType, IEnumerable<Type> types) : this(obType, types, Array.Empty<string>())
        {
        }

        public IfcTypeAllPossibleTypes(Type obType, IEnumerable<Type> types, IEnumerable<string> enumValues)
        {
            ObjectType = obType;
            Types = types.ToList().AsReadOnly();
            EnumValues = enumValues.ToList().AsReadOnly();
        }

        public Type ObjectType { get; }
        public ReadOnlyCollection<Type> Types { get; }
        public ReadOnlyCollection<string> EnumValues { get; }
    }
}
