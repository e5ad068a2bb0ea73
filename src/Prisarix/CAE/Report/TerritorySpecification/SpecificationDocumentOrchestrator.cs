/*
 * Regenerates the child report documents under a root territory specification. Orchestrate reads
 * file settings from the root, then closes and drops the root's existing children. It then walks
 * each area node recursively, creating a child document per node, filling it with a report on that
 * node's subtree and saving it next to the root. Finally the root gets a report built from the
 * union of all nodes' objects plus the extra objects. Every report uses the same filter, filters
 * info and extra collector.
 */
using Prisarix.Acad;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Report.TerritorySpecification
{
    public sealed class SpecificationDocumentOrchestrator
    {
        private readonly IAcadNet _net;
        private readonly Prisarix.CAE.TerritorySpecification _rootReportDocument;
        private readonly IDocumentObjectsFilter _filter;
        private readonly IMarkersFiltersInfo _filtersInfo;
        private readonly IExtraObjectCollector _extraCollector;

        public SpecificationDocumentOrchestrator(
            IAcadNet net,
            Prisarix.CAE.TerritorySpecification rootReportDocument,
            IExtraObjectCollector extraCollector)
        {
            // Filter and filters info are read once here and reused for every report this instance
            // builds.
            _filter = rootReportDocument.SpecificationFilter;
            _filtersInfo = rootReportDocument.FiltersInfo;
            _extraCollector = extraCollector;
            _net = net;
            _rootReportDocument = rootReportDocument;

        }
        public void Orchestrate(
            IReadOnlyList<SpecificationAreaNode> specificationNodes,
            List<IDbSpecificationObject> extraObjects)
        {
            Guard.ThrowIf.Argument.IsNull(specificationNodes);
            Guard.ThrowIf.Argument.IsNull(extraObjects);

            // Settings are gathered before old documents are closed, so a missing value throws
            // before anything is removed.
            var files = GetNewFileSettings();

            CloseAndDeleteOldDocuments(_rootReportDocument.Document);

            foreach (var specificationNode in specificationNodes)
            {
                ProcessSpecificationNode(specificationNode, _rootReportDocument.Document, files);
            }

            // A node's objects can repeat across nodes; the set keeps each object once in the root
            // report.
            var allRootObjects = specificationNodes
                .SelectMany(CollectAllObjects)
                .ToHashSet();

            // Only the root report receives extraObjects; child reports are built with an empty
            // list.
            _rootReportDocument.Report = BuildReport(files, allRootObjects, extraObjects);
            _rootReportDocument.OnChange();
        }

        #region Setup

        private DocumentFileSettings GetNewFileSettings()
        {
            var rootDocument = _rootReportDocument.Document;
            var docTypeName = _rootReportDocument.DocumentTypeName;
            var docConfig = _rootReportDocument.ConfigItem;
            var docTemplatePath = _rootReportDocument.GetPattern().Path;

            Guard.ThrowIf.Argument.IsNull(rootDocument, "rootDocument");
            Guard.ThrowIf.Argument.IsNull(docTypeName, "docTypeName");
            Guard.ThrowIf.Argument.IsNull(docConfig, "docConfig");
            Guard.ThrowIf.Argument.IsNull(docTemplatePath, "docTemplatePath");

            // Path.GetDirectoryName returns null for a root path, hence the guard that follows.
            var docSpecDir = Path.GetDirectoryName(rootDocument.Path);
            var specExt = Path.GetExtension(rootDocument.Path);
            var docType = rootDocument.DocType;

            Guard.ThrowIf.Argument.IsNull(docSpecDir, "docSpecDir");
            Guard.ThrowIf.Argument.IsNull(specExt, "specExt");
            Guard.ThrowIf.Argument.IsNull(docType, "docType");

            return new DocumentFileSettings(docType, docConfig, docTemplatePath, docTypeName, docSpecDir, specExt);
        }

        #endregion

        #region DocumentProcessing

        private sealed record DocumentFileSettings(
            IDocumentType DocType,
            Config Config,
            string TemplatePath,
            string DocTypeName,
            string SpecDir,
            string SpecExt);

        private void ProcessSpecificationNode(
            SpecificationAreaNode specificationNode,
            IDocument parentDocument,
            DocumentFileSettings documentFileSettings)
        {
            // Processing is depth-first: a node's document is created, filled and saved before its
            // children. The children are attached under it, so the document tree mirrors the node
            // tree.
            var document = CreateChildDocument(documentFileSettings.DocType, parentDocument, documentFileSettings.Config);

            // When the created object is not a ReportDocument, the document is still saved, only
            // without a report.
            if (document.Object is ReportDocument specDocument)
            {
                // The report covers the whole subtree, so for example a building's report also
                // contains its floors' objects.
                specDocument.Report = BuildReport(documentFileSettings, CollectAllObjects(specificationNode));
                specDocument.OnChange();
            }

            SaveDocument(specificationNode, documentFileSettings, document);

            foreach (var childSpesNode in specificationNode.ChildSpecificationNodes)
            {
                ProcessSpecificationNode(childSpesNode, document, documentFileSettings);
            }
        }

        private static void CloseAndDeleteOldDocuments(IDocument rootDocument)
        {
            // Only IDocument children are closed, but Clear then removes every child entry.
            var oldDocuments = rootDocument.Children.OfType<IDocument>();
            foreach (var oldDoc in oldDocuments)
            {
                oldDoc.Close();
            }
            rootDocument.Children.Clear();
        }


        #endregion

        #region DocumentBuilding

        private static IDocument CreateChildDocument(
            IDocumentType documentType,
            IDocument parentDocument,
            Config config)
        {
            // The type creates the document object, which is then initialised with Create and
            // attached to the parent.
            var document = (IDocument)documentType.Create();
            Guard.ThrowIf.Variable.IsNull(document, "document");

            document.Create();
            parentDocument.Children.Add(document);

            if (document.Object is ReportDocument reportDocument)
            {
                // Each child gets its own copy of the configuration.
                reportDocument.ConfigItem = config.Copy();
            }

            return document;
        }

        #endregion

        #region SavingDocuments

        /// <summary>
        /// The file sits in the root document's folder with the root's extension; a floor file name
        /// is prefixed with its building, so floors are told apart across buildings.
        /// </summary>
        private static void SaveDocument(
            SpecificationAreaNode specificationNode,
            DocumentFileSettings documentFileSettings,
            IDocument document)
        {
            var nodeName = GetNodeName(specificationNode);
            var fileName = nodeName;
            if (specificationNode.SpecificationAreaType == SpecificationAreaType.Floor
                && specificationNode.Contour is Prisarix.Acad.BuildingModel.IBuildingModelFloorContour floorContour)
            {
                fileName = string.Format(
                    Localization.CaeProjectLocalizationDictionary.Здание_0_.GetLocalizedString(),
                    floorContour.BuildingIndex) + " " + nodeName;
            }
            var specFileName = fileName + documentFileSettings.SpecExt;
            var path = Path.Combine(documentFileSettings.SpecDir, specFileName);
            // The document caption is the plain node name, while the file name may carry the
            // building prefix.
            document.Text = nodeName;
            document.SaveAs(path);
        }

        private static string GetNodeName(SpecificationAreaNode node)
        {
            // A building that has its own contour is named by its Id. Otherwise its index comes
            // from its first child, when that child is a floor contour. Any case that matches
            // nothing, including a building whose first child is not a floor, reaches the throw.
            switch (node.SpecificationAreaType)
            {
                case SpecificationAreaType.Territory when node.Contour is IBimTerritoryAreaContour territoryContour:
                    return string.Format(
                        Localization.CaeProjectLocalizationDictionary.Территория_0_.GetLocalizedString(),
                        territoryContour.Id);

                case SpecificationAreaType.Zone when node.Contour is IBimZoneAreaContour zoneContour:
                    return string.Format(
                        Localization.CaeProjectLocalizationDictionary.Зона_0_.GetLocalizedString(),
                        zoneContour.Id);

                case SpecificationAreaType.Building when node.Contour is IBimBuildingAreaContour buildingContour:
                    return string.Format(
                        Localization.CaeProjectLocalizationDictionary.Здание_0_.GetLocalizedString(),
                        buildingContour.Id);

                case SpecificationAreaType.Building:
                    if (node.ChildSpecificationNodes.FirstOrDefault()?.Contour is Prisarix.Acad.BuildingModel.IBuildingModelFloorContour childFloorContour)
                    {
                        return string.Format(
                            Localization.CaeProjectLocalizationDictionary.Здание_0_.GetLocalizedString(),
                            childFloorContour.BuildingIndex);
                    }
                    break;

                case SpecificationAreaType.Floor when node.Contour is Prisarix.Acad.BuildingModel.IBuildingModelFloorContour floorContour:
                    return string.Format(
                        Localization.CaeProjectLocalizationDictionary.Этаж_0_.GetLocalizedString(),
                        floorContour.RoomFloor);

                case SpecificationAreaType.Unattached:
                    return Localization.CaeProjectLocalizationDictionary.ВнеКонтуров.GetLocalizedString();
            }

            throw new InvalidOperationException("Unknown specification area type");
        }
        #endregion

        #region ReportBuilding

        private DocReport BuildReport(
            DocumentFileSettings documentFileSettings,
            HashSet<IDbSpecificationObject> rootObjects,
            List<IDbSpecificationObject>? extraObjects = null)
        {
            // A null extraObjects becomes an empty list, so child reports can omit it.
            extraObjects ??= new List<IDbSpecificationObject>();
            // A new table builder is created for each report, sharing this instance's filter and
            // filters info.
            var builder = new SpecTableBuilder(_filter, _filtersInfo);

            return builder.Build(
                _net,
                rootObjects,
                extraObjects,
                _extraCollector,
                documentFileSettings.TemplatePath,
                documentFileSettings.DocTypeName);
        }

        #endregion

        #region ObjectCollection

        /// <summary>
        /// A breadth-first queue walk gathers the objects of the node and all its descendants. The
        /// list passes through InsertionSortOfDifferentTypes, and the set conversion drops objects
        /// met more than once.
        /// </summary>
        private static HashSet<IDbSpecificationObject> CollectAllObjects(SpecificationAreaNode root)
        {
            var collectedObjects = new List<IDbSpecificationObject>();
            var processQueue = new Queue<SpecificationAreaNode>();
            processQueue.Enqueue(root);
            while (!processQueue.IsEmpty())
            {
                var currentNode = processQueue.Dequeue();

                foreach (var obj in currentNode.AreaObjects)
                {
                    collectedObjects.Add(obj);
                }

                foreach (var childSpesNode in currentNode.ChildSpecificationNodes)
                {
                    processQueue.Enqueue(childSpesNode);
                }
            }
            collectedObjects.InsertionSortOfDifferentTypes();
            return collectedObjects.ToHashSet();
        }

        #endregion
    }
}
