/*
 * Builds a map from each type marked with UgoTypeAttribute to the DelegateType of its
 * IfcTypeAttribute. IfcTypesService uses this map to replace an opened object's type before
 * looking up its IFC mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;

namespace Prisarix.IfcTools.TypesConfiguration
{
    /// <summary>
    /// Класс для определения сопоставления делегирующих типов делегируемым.
    /// </summary>
    internal sealed class CwDelegationTypesCollector
    {
        public Dictionary<Type, Type> CollectDelegateTypes()
        {
            var ugoTypesWithAttribute = AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(UgoTypeAttribute));
            var delegationTypesDict = new Dictionary<Type, Type>();

            foreach (Type ugoType in ugoTypesWithAttribute)
            {
                // Only an IfcTypeAttribute declared directly on the type counts, because inherit
                // is false; types without one are left out of the map.
                if (ugoType.GetCustomAttributes(typeof(IfcTypeAttribute), false).FirstOrDefault() is IfcTypeAttribute cwTypeAttribute)
                {
                    delegationTypesDict.Add(ugoType, cwTypeAttribute.DelegateType!);
                }
            }

            return delegationTypesDict;
        }
    }
}
