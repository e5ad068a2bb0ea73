/*
 * Keeps the mapping from program (Cw) types to IFC type information, loads it from and saves it to
 * TypesSettings.xml under the user data folder. Initialize must run first: it collects the Cw
 * types, the IFC types and the delegation map, then Load resolves the saved names to types,
 * derives the Ifc2X3 counterparts and gives every remaining Cw type the building-element-proxy
 * default. Lookups try the properties object's type, else open the owner through the net and map
 * its type through delegation. SetIfcTypeInfoFromIfc4 edits the mapping in memory only; Save
 * writes it back by simple names. Failures in Load and Save are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Common.Guard;
using Prisarix.ModuleBase;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration
{
    [Component]
    internal sealed class IfcTypesService : CwComponent, IIfcTypesService
    {
        /// <summary>
        /// Keyed by exact runtime type, so a subclass does not inherit its base class's mapping.
        /// </summary>
        public Dictionary<Type, IIfcTypeInfo> IfcTypeByCwTypeCache { get; } = new Dictionary<Type, IIfcTypeInfo>();
        private Dictionary<Type, Type> CwDelegationTypeCache { get; set; } = new Dictionary<Type, Type>();

        private readonly CwTypesCollector _cwTypesCollector;
        private readonly CwDelegationTypesCollector _cwDelegationTypesCollector;
        private readonly IfcTypesCollector _ifcTypesCollector;
        private readonly IGlobVarsService _acadServicesGlobVars;

        public IfcTypesService(CwTypesCollector cwTypesCollector,
                               CwDelegationTypesCollector cwDelegationTypesCollector,
                               IfcTypesCollector ifcTypesCollector,
                               IGlobVarsService acadServicesGlobVars)
        {
            Guard.ThrowIf.Argument.IsNull(cwDelegationTypesCollector, nameof(cwDelegationTypesCollector));
            Guard.ThrowIf.Argument.IsNull(cwTypesCollector, nameof(cwTypesCollector));
            Guard.ThrowIf.Argument.IsNull(ifcTypesCollector, nameof(ifcTypesCollector));
            Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));

            _cwTypesCollector = cwTypesCollector;
            _cwDelegationTypesCollector = cwDelegationTypesCollector;
            _ifcTypesCollector = ifcTypesCollector;
            _acadServicesGlobVars = acadServicesGlobVars;
        }

        public override void Initialize()
        {
            // CwTypes and IfcTypes are set before Load because Load reads them. The IFC collection
            // also fills the Ifc2X3 lookup that BuildTypeInfoFromIfc4Info needs.
            CwTypes = _cwTypesCollector.CollectTypes();
            IfcTypes = _ifcTypesCollector.CollectTypes();
            CwDelegationTypeCache = _cwDelegationTypesCollector.CollectDelegateTypes();
            Load();
        }

        public IIfcTypeInfo? GetIfcType(IAcadNet? net, IBuildingModelObject modelObject)
        {
            // A mapped properties-object type wins; otherwise the owner object's type is used.
            if (modelObject.PropertiesObject != null && IfcTypeByCwTypeCache.TryGetValue(modelObject.PropertiesObject.GetType(), out IIfcTypeInfo? ti))
                return ti;

            // Without a net the owner cannot be opened, so the result is null.
            IAcadObject? obj = net?.OpenObject(modelObject.Owner);
            // Once the owner opens, the result is never null because GetIfcType(Type) falls back
            // to the default.
            return obj is null ? null : GetIfcType(GetTypeForObject(obj));
        }

        private Type GetTypeForObject(IAcadObject acadObject)
        {
            // A type with a delegate is looked up under the delegate type instead of its own.
            if (CwDelegationTypeCache.TryGetValue(acadObject.GetType(), out Type? delegatedType))
            {
                return delegatedType;
            }

            return acadObject.GetType();
        }

        public IIfcTypeInfo GetIfcType(Type cwType)
        {
            if (!IfcTypeByCwTypeCache.TryGetValue(cwType, out IIfcTypeInfo? ti))
                return DefaultTypeInfo;

            return ti;
        }

        /// <summary>
        /// A new instance is built on each access, so defaults are never shared objects.
        /// </summary>
        private IIfcTypeInfo DefaultTypeInfo => new IfcTypeInfo(
            typeof(Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy),
            null,
            typeof(Xbim.Ifc2x3.ProductExtension.IfcBuildingElementProxy),
            null,
            null);

        /// <summary>
        /// Both lists stay null until Initialize has run.
        /// </summary>
        public ReadOnlyCollection<IfcTypeAllPossibleTypes> IfcTypes { get; private set; }
        public ReadOnlyCollection<Type> CwTypes { get; private set; }

        private void Load()
        {
            // Any exception ends loading silently and keeps whatever was cached up to that point,
            // which can leave some types without the default.
            try
            {
                IfcTypeByCwTypeCache.Clear();

                var cwTypeByName = new Dictionary<string, Type>();
                var ifcObjTypes = new Dictionary<string, Type>();
                var ifcSpecialTypes = new Dictionary<string, Type>();

                var cwTypes = CwTypes;
                var ifcTypes = IfcTypes;

                // Add throws on a duplicate simple name, which aborts the rest of Load through the
                // catch below.
                ifcTypes.Select(t => t.ObjectType).ForEach(t => ifcObjTypes.Add(t.Name, t));
                // Distinct is needed because one special type can be a variant of several
                // products.
                ifcTypes.SelectMany(t => t.Types).Distinct().ForEach(t => ifcSpecialTypes.Add(t.Name, t));
                cwTypes.ForEach(t => cwTypeByName.Add(t.Name, t));

                IfcTypesSerializeData? data = new Serializer<IfcTypesSerializeData>().Deserialize(Path);
                if (data?.TypeInfos != null)
                {
                    foreach (var ti in data.TypeInfos)
                    {
                        // Entries whose Cw type name is not among the collected types are ignored.
                        if (cwTypeByName.TryGetValue(ti.CwType, out var cwTypeInst))
                        {
                            Type? ifcType = ifcObjTypes.ContainsKey(ti.IfcType) ? ifcObjTypes[ti.IfcType] : null;
                            // An unknown or null special-type name gives null while the object
                            // type is still mapped; an unknown object type drops the whole entry.
                            Type? ifcSpType = ti.IfcSpecialType != null && ifcSpecialTypes.ContainsKey(ti.IfcSpecialType) ? ifcSpecialTypes[ti.IfcSpecialType] : null;

                            if (ifcType != null)
                            {
                                // The indexer means a later entry for the same Cw type overwrites
                                // an earlier one.
                                IfcTypeByCwTypeCache[cwTypeInst] = BuildTypeInfoFromIfc4Info(ifcType, ifcSpType, ti.IfcSpecialTypeValue);
                            }
                        }
                    }
                }

                foreach (var cwType in cwTypes.Where(cwType => !IfcTypeByCwTypeCache.ContainsKey(cwType)))
                {
                    IfcTypeByCwTypeCache[cwType] = DefaultTypeInfo;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Создаёт IfcTypeInfo по типу IFC 4 и его спец типу (может быть null). Находит соответствующие типы IFC 2X3.
        /// </summary>
        private IIfcTypeInfo BuildTypeInfoFromIfc4Info(Type ifc4ObjectType, Type? ifc4SpecialType, string? specialTypeValue = null)
        {
            // The Ifc2X3 object type is found by the same simple name as the IFC4 one.
            Type? ifc2X3Type = ifc4ObjectType != null ? _ifcTypesCollector.GetIfc2X3Type(ifc4ObjectType) : null;
            Type? ifc2X3SpecialType;

            if (ifc2X3Type == null)
            {
                // With no Ifc2X3 counterpart, the 2X3 side falls back to the proxy and the special
                // type is dropped for that schema only.
                ifc2X3Type = typeof(Xbim.Ifc2x3.ProductExtension.IfcBuildingElementProxy);
                ifc2X3SpecialType = null;
            }
            else
            {
                ifc2X3SpecialType = _ifcTypesCollector.GetIfc2X3Type(ifc4SpecialType);
            }

            return new IfcTypeInfo(
                ifc4ObjectType,
                ifc4SpecialType,
                ifc2X3Type,
                ifc2X3SpecialType,
                specialTypeValue);
        }

        /// <summary>
        /// Устанавливает соответствие для типа КРЕДО на IFC-тип по типу IFC<c>SchemaIFC4.</c>IfcXXX из XBim.
        /// </summary>
        /// <param name="cwType">Элемент КРЕДО, например класс <c>Prisarix.Acad.PipesNet.Node.Flange</c></param>
        /// <param name="ifcObjectType">Тип объекта IFC, например <c>IFCSCHEMA4.IfcFlow</c></param>
        /// <param name="ifcSpecialType">Тип спец типа IFC, например <c>IFCSCHEMA4.IfcFlowSegmentType</c></param>
        public void SetIfcTypeInfoFromIfc4(Type cwType, Type ifcObjectType, Type? ifcSpecialType, string? ifcSpecialTypeValue = null)
        {
            // Changes only the in-memory cache; Save must be called to persist it.
            IfcTypeByCwTypeCache[cwType] = BuildTypeInfoFromIfc4Info(ifcObjectType, ifcSpecialType, ifcSpecialTypeValue);
        }

        public void Save()
        {
            // Any failure while building or writing the file is ignored, so the caller gets no
            // error.
            try
            {
                var serializer = new Serializer<IfcTypesSerializeData>();

                var data = new IfcTypesSerializeData();

                // Only IFC4 names and the value are written; Ifc2X3 types are derived again on
                // Load by name lookup.
                IfcTypeByCwTypeCache.ForEach(ti =>
                {
                    data.TypeInfos.Add(new IfcTypeSerializeData()
                    {
                        CwType = ti.Key.Name,
                        IfcType = ti.Value.GetObjectType(IfcSupportVersions.Ifc4).Name,
                        IfcSpecialType = ti.Value.GetSpecialType(IfcSupportVersions.Ifc4)?.Name,
                        IfcSpecialTypeValue = ti.Value.GetSpecialTypeValue(IfcSupportVersions.Ifc4)
                    });
                });

                if (!System.IO.Directory.Exists(Directory))
                    System.IO.Directory.CreateDirectory(Directory);

                serializer.Serialize(Path, data);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// For example, a UserDataPath of D gives the file D/IFC/TypesSettings.xml.
        /// </summary>
        private string Path => PathCombiner.Combine(Directory, "TypesSettings.xml");

        private string Directory => PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, "IFC");
    }
}
