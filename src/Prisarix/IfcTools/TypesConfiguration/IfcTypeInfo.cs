/*
 * Holds the IFC object type and the optional special type for the Ifc4 and Ifc2X3 schemas, plus
 * one special-type value shared by both. The constructor fills both dictionaries for exactly these
 * two versions, and the getters read them back.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;

namespace Prisarix.IfcTools.TypesConfiguration
{
    /// <summary>
    /// Определение типа IFC.
    /// </summary>
    internal sealed class IfcTypeInfo : IIfcTypeInfo
    {
        private readonly string? _specialTypeValue;
        /// <summary>
        /// Keyed by schema version; only Ifc4 and Ifc2X3 are ever added, so the indexers in the
        /// getters throw KeyNotFoundException for any other version.
        /// </summary>
        private readonly Dictionary<IfcSupportVersions, Type> _objectTypes = new Dictionary<IfcSupportVersions, Type>();
        /// <summary>
        /// Values may be null when a schema has no special type for the object.
        /// </summary>
        private readonly Dictionary<IfcSupportVersions, Type?> _specialTypes = new Dictionary<IfcSupportVersions, Type?>();

        public IfcTypeInfo(Type obTypeIfc4, Type? specialTypeIfc4, Type objectTypeIfc2X3, Type? specialTypeIfc2X3, string? specialTypeValue = null)
        {
            _objectTypes.Add(IfcSupportVersions.Ifc4, obTypeIfc4);
            _specialTypes.Add(IfcSupportVersions.Ifc4, specialTypeIfc4);
            _objectTypes.Add(IfcSupportVersions.Ifc2X3, objectTypeIfc2X3);
            _specialTypes.Add(IfcSupportVersions.Ifc2X3, specialTypeIfc2X3);
            _specialTypeValue = specialTypeValue;
        }

        /// <summary>
        /// Возвращает тип IFC.
        /// </summary>
        /// <param name="version">Версия IFC.</param>
        public Type GetObjectType(IfcSupportVersions version)
        {
            return _objectTypes[version];
        }

        public Type? GetSpecialType(IfcSupportVersions version)
        {
            return _specialTypes[version];
        }

        public string? GetSpecialTypeValue(IfcSupportVersions version)
        {
            //Предусмотрено только одно значение на все версии.
            return _specialTypeValue;
        }
    }
}
