/*
 * Turns catalog database records into specification objects for reports. A map from record types
 * to specification object types is built lazily from the schema's tables, and ForceCachedTypes is
 * consulted before it. Each mapped record becomes an instance of the mapped type that carries the
 * record's id and count. AddExtraData builds one container per document from two sources: entries
 * already in ExtraData whose names match its subdocuments, and extra equipment read from a
 * per-document file under the project path. The schema map is built once per instance and not
 * rebuilt afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Emit;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.WireCommon.Reports
{
    public sealed class ExtraDataCollector
    {
        #region Constructors

        public ExtraDataCollector(string schemaName, IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            _schemaName = schemaName;
            _databaseProxyComponent = databaseProxyComponent;
            _netFactory = netFactory;
        }

        #endregion

        #region Fields

        private readonly string _schemaName;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IAcadNetFactory _netFactory;
        private Dictionary<Type, Type> _cachedTypes;
        #endregion

        #region GetRefToDbObjectType

        /// <summary>
        /// A null key returns null at once. A type that neither map knows also yields null, which
        /// callers treat as a record to leave out.
        /// </summary>
        private Type GetRefToDbObjectType(Type key)
        {
            if (key is null)
            {
                return null;
            }

            if (ForceCachedTypes.TryGetValue(key, out var type))
            {
                return type;
            }

            // Built on the first lookup that misses ForceCachedTypes, then reused for every later
            // lookup.
            _cachedTypes ??= LoadCachedTypes();

            return _cachedTypes.GetValueOrDefault(key);
        }

        /// <summary>
        /// Creates one instance of each table type in a new net. For IRefToDb instances the key is
        /// the runtime type of EmptyDbRef. For IDbSpecificationObject instances the key is the
        /// table's declared type. The value is the concrete type in both cases, and TryAdd keeps
        /// the first table when several share a key.
        /// </summary>
        internal Dictionary<Type, Type> LoadCachedTypes()
        {
            var net = _netFactory.NewNet();
            var cachedTypes = new Dictionary<Type, Type>();
            var tables = DocSchema.GetSchema(_schemaName).SchemaTables;
            foreach (var table in tables)
            {
                Type tableType = table.TableType;
                if (table.TableType.IsInterface)
                {
                    // An interface table is replaced by its implementation type, which is null if
                    // none is found.
                    tableType = LoadCachedInterface(table.TableType);
                }
                if (!ObjectCreatorHelper.CanCreate(tableType))
                {
                    // Skipped tables are only traced, so records of that type never turn into
                    // specification objects.
                    TraceSkippedTable(table.TableType);
                    continue;
                }
                if (tableType is null)
                {
                    continue;
                }
                var tableObject = net.ObjectFactory.CreateObjectInstance(tableType);
                // Instances that are neither IRefToDb nor IDbSpecificationObject are left out of
                // the map.
                if (tableObject is IRefToDb refTable)
                {
                    if (refTable.EmptyDbRef is not null)
                    {
                        var refTableType = refTable.EmptyDbRef.GetType();
                        cachedTypes.TryAdd(refTableType, tableType);
                    }
                }
                else if (tableObject is IDbSpecificationObject)
                {
                    cachedTypes.TryAdd(table.TableType, tableType);
                }
            }

            return cachedTypes;
        }

        private static void TraceSkippedTable(Type tableType) =>
            Trace.WriteLine(
                $"ExtraDataCollector: таблица спецификации {tableType.FullName} пропущена, " +
                $"экземпляр создать нельзя. Записи этого типа не попадут в спецификацию.");

        /// <summary>
        /// Данная функция загружает закешированный интерфейс.
        /// Если реализация не найдена, данная таблица пропускается
        /// </summary>
        /// <param name="type">Тип интерфейса для получения реальной реализации из координатора</param>
        /// <returns>Найденный тип объекта, если то не найден, то null</returns>
        private Type LoadCachedInterface(Type type)
        {
            // Returns null when no IModelDeviceCreator can be resolved from the platform.
            return CwPlatform.TryResolve<CAE.IFaces.IModelDeviceCreator>(out var deviceCreator) ? deviceCreator.GetImplType(type) : null;
        }

        #endregion

        #region AddExtraData

        /// <summary>
        /// Subdocuments match ExtraData entries by file name without extension, so "Panel1.dwg"
        /// matches an entry named "Panel1.xml". Only the first match per subdocument is copied.
        /// </summary>
        public ExtraDataContainer AddExtraData(IAcadNet net, string path, IDocument doc, IDataSource dataSource)
        {
            ExtraDataContainer container = new ExtraDataContainer { SpecName = path };
            Dictionary<string, Dictionary<IDataObject, int>> extraData = new Dictionary<string, Dictionary<IDataObject, int>>();
            // Records read from the extras file are grouped by the name of their data source.
            LoadExtraData(path, extraData, dataSource);
            foreach (var subdoc in doc.Children.OfType<IDocument>())
            {
                string subdocName = System.IO.Path.GetFileNameWithoutExtension(subdoc.Path);
                foreach (var data in ExtraData)
                {
                    if (System.IO.Path.GetFileNameWithoutExtension(data.SpecName) == subdocName)
                    {
                        container.SpecificationObjects.AddRange(data.SpecificationObjects);
                        break;
                    }
                }
            }

            // Records without a mapped type come back null and are dropped by OfType.
            if (extraData.Count != 0)
            {
                foreach (var dictValue in extraData.Values)
                {
                    var specObjectEnum = dictValue.Select(pair => CreateSpecificationObject(net, pair))
                                                 .OfType<IDbSpecificationObject>();
                    container.SpecificationObjects.AddRange(specObjectEnum);
                }
            }

            return container;
        }

        /// <summary>
        /// Same conversion for counted catalog records. Unmappable records are omitted, so the list
        /// can be shorter than the input.
        /// </summary>
        public IReadOnlyList<IDbSpecificationObject> CreateSpecificationObjects(IAcadNet net,
            IEnumerable<CatalogRecordCount> records)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(records, nameof(records));

            return records.Select(record => CreateSpecificationObject(net,
                record.Record.GetType(),
                record.Record.DbId,
                record.Count))
                          .OfType<IDbSpecificationObject>()
                          .ToList();
        }

        private IDbSpecificationObject CreateSpecificationObject(IAcadNet net,
            KeyValuePair<IDataObject, int> pair)
        {
            // The type looked up is the runtime type of the wrapped Object, not of the IDataObject
            // itself.
            return CreateSpecificationObject(net, pair.Key.Object.GetType(), pair.Key.Id, pair.Value);
        }

        private IDbSpecificationObject CreateSpecificationObject(IAcadNet net,
            Type dbType,
            int dbId,
            int count)
        {
            var specObjectType = GetRefToDbObjectType(dbType);
            if (specObjectType is null)
            {
                return null;
            }
            // If the mapped type is not an IDbSpecificationObject, the cast yields null and the
            // record is dropped.
            var specObject = net.ObjectFactory.CreateObjectInstance(specObjectType) as IDbSpecificationObject;
            if (specObject is null)
            {
                return null;
            }

            specObject.DbId = dbId;
            specObject.SpecCount = count;
            // Only non-IRefToDb objects are loaded from the database by id. IRefToDb objects keep
            // just their id and count.
            if (specObject is not IRefToDb)
            {
                _databaseProxyComponent.GetDb(specObject.GetType()).LoadObject(specObject, specObject.DbId, false);
            }

            return specObject;
        }
        
        public sealed class ExtraDataContainer
        {
            public string SpecName { get; set; }
            public List<IDbSpecificationObject> SpecificationObjects { get; } = new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// AddExtraData only reads this list. Entries must be added by callers beforehand.
        /// </summary>
        public List<ExtraDataContainer> ExtraData { get; } = new List<ExtraDataContainer>();

        #endregion

        /// <summary>
        /// Static and shared by every instance. Entries here take precedence over the
        /// schema-derived map.
        /// </summary>
        public static readonly Dictionary<Type, Type> ForceCachedTypes = new Dictionary<Type, Type>();


        /// <summary>
        /// Подгружает данные о дополнительном оборудовании из файла
        /// </summary>
        /// <param name="documentPath">Путь к схеме</param>
        /// <param name="data">Существующие данные о дополнительном оборудовании</param>
        /// <param name="dataSource">Источник данных схемы</param>
        private static void LoadExtraData(string documentPath,
            IDictionary<string, Dictionary<IDataObject, int>> data, IDataSource dataSource)
        {
            // Both a project path and a document path are needed. If either is missing, there is
            // no extra data and no error.
            string prjPath = SpecAddExtraEqpCmd.PrjPath;
            if (string.IsNullOrEmpty(prjPath) || string.IsNullOrEmpty(documentPath))
            {
                return;
            }

            // The file location is derived from the project path and the document path.
            string filePath = SpecificationExtrasFile.FileOf(prjPath, documentPath);
            if (!System.IO.File.Exists(filePath))
            {
                return;
            }

            var extraEquipment = new SpecExtraEquipment();
            var extraData = extraEquipment.GetExtraEquipment(filePath, dataSource);
            foreach (var extraValue in extraData)
            {
                if (!data.TryGetValue(extraValue.Key.DataTypedSource.Name, out var dataValue))
                {
                    dataValue = new Dictionary<IDataObject, int>();
                    data.Add(extraValue.Key.DataTypedSource.Name, dataValue);
                }

                // Dictionary.Add throws if an equal IDataObject is already present in that source
                // group.
                dataValue.Add(extraValue.Key, extraValue.Value);
            }
        }
    }
}
