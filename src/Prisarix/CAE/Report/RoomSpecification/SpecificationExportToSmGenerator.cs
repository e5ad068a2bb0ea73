/*
 * Drives the export of a building specification to the SM XML format and supplies the per-room
 * object sets the writer needs. The constructor captures the builder's buildings as a SpecRootItem
 * once. GenerateModel then fetches the properties map for the schema name and hands this instance
 * to an XmlSmWriter as its IRoomObjectCollector. The writer thus calls back into CollectObjects
 * for every room.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Report.RoomSpecification.PropertiesMap;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.DocCore;
using Prisarix.WireCommon.Reports;

namespace Prisarix.CAE.Report.RoomSpecification
{
    public sealed class SpecificationExportToSmGenerator<TSpecificationFloorType, TFloorType> : IRoomObjectCollector
    where TSpecificationFloorType : SpecificationFloor, new()
    where TFloorType : class, IBuildingModelFloorContour
    {
        private readonly Prisarix.Acad.IAcadNet _net;
        private readonly ISmPropertiesMapping _mapping;
        private readonly SpecRootItem _rootElement;
        private readonly CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> _builder;
        private readonly IMarkersFiltersInfo _filterInfo;
        private readonly string _docSchemaName;
        private readonly ISmSpecObjectExtractor _smSpecObjectExtractor;
        private readonly IChildProvider _specificationChildProvider;

        public SpecificationExportToSmGenerator(
            Prisarix.Acad.IAcadNet net,
            ISmPropertiesMapping mapping, 
            CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> builder,
            IMarkersFiltersInfo filterInfo, string docSchemaName, ISmSpecObjectExtractor smSpecObjectExtractor)
        {
            Guard.ThrowIf.Argument.IsNull(smSpecObjectExtractor, nameof(smSpecObjectExtractor));
            Guard.ThrowIf.Argument.IsNull(filterInfo, nameof(filterInfo));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));
            Guard.ThrowIf.Argument.IsNull(mapping, nameof(mapping));
            Guard.ThrowIf.Argument.IsNull(docSchemaName, nameof(docSchemaName));
            _net = net;
            _mapping = mapping;
            _builder = builder;
            _filterInfo = filterInfo;
            _docSchemaName = docSchemaName;
            _smSpecObjectExtractor = smSpecObjectExtractor;
            // The tree is built here, so buildings added to the model after construction are not
            // exported; the project name written out is the literal "Test".
            _rootElement = new SpecRootItem("Test", builder.BuildingModel.Buildings.Values.ToList());
            _specificationChildProvider = new DbSpecificationChildProvider(filterInfo);
        }

        /// <summary>
        /// The map is fetched on each call, so mapping changes made between calls take effect in
        /// the next file written.
        /// </summary>
        public void GenerateModel(string fileName)
        {
            var xmlSmWriter = new XmlSmWriter(
                fileName,
                _mapping.GetPropertiesMap(_docSchemaName),
                this);
            xmlSmWriter.SaveXmlFile(_rootElement);
        }

        /// <summary>
        /// The result is the union of the room's own objects, the builder's extra objects and each
        /// object's db reference from the extractor, followed by the direct children of all of
        /// these. The builder must implement IExtraObjectCollector, or the cast throws
        /// InvalidCastException. The HashSet drops duplicates, so an object reached by two routes
        /// appears once.
        /// </summary>
        public HashSet<IDbSpecificationObject> CollectObjects(IReadOnlyList<IDbSpecificationObject> rootList)
        {
            var baseResult = new HashSet<IDbSpecificationObject>(rootList);
            
            var extraCollector = (IExtraObjectCollector) _builder;
            var extraAddResult = extraCollector.CollectObjects(
                _net,
                new HashSet<IDbSpecificationObject>(rootList),
                new HashSet<IDbSpecificationObject>(), _filterInfo);
            
            // Select is lazy, so the extractor runs only when UnionWith enumerates it on the next
            // line.
            var dbRefAddResult = rootList.Select(specObject => _smSpecObjectExtractor.GetDbRef(specObject));
            baseResult.UnionWith(dbRefAddResult);
            baseResult.UnionWith(extraAddResult);

            // Добавление дочерних объектов
            foreach (var item in baseResult.ToList())
            {
                // The loop walks a ToList snapshot, because adding to a HashSet while enumerating
                // it throws; children added here are not searched for their own children.
                var children = _specificationChildProvider.GetChildren(item).OfType<IDbSpecificationObject>();
                baseResult.UnionWith(children);
            }

            return baseResult;
        }
    }
}
