/*
 * Rebuilds a schema report as one saved child document per building. Do closes and removes the
 * report's existing children, loads a new net and auto-traces it. BuildBuildings then groups floor
 * and room contours with their area objects by building index. For each building, in ascending
 * index order, it creates a settings document, fills and models it, and saves it beside the
 * report. Do finally opens views on the children.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{
    [Component]
    internal sealed class ScsSchemaUpdateCmd : SchemaReportCommand, IScsSchemaUpdateCmd
    {
        public ScsSchemaUpdateCmd(ICaeApplication caeApplication, IScsAutoTracer scsAutoTracer,
            IAcadNetFactory netFactory)
            : base(caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
            _scsAutoTracer = scsAutoTracer;
            _netFactory = netFactory;
        }
        private readonly IScsAutoTracer _scsAutoTracer;
        private readonly IAcadNetFactory _netFactory;
        public override void Do()
        {
            var document = Target as IDocument;
            var postdata = new Dictionary<int, List<Post>>();
            // A target that is not an IDocument ends the command before anything is closed or
            // loaded.
            if (document == null) return;

            // Old children are closed and removed first, so a rerun leaves only the newly built
            // buildings.
            CloseChildDocuments(document);
            var net1 = _netFactory.NewNet();
            net1.Load(false);
            // Tracing runs before the buildings are collected, so the building data comes from the
            // traced net.
            _scsAutoTracer.AutoTrace(net1);
            BuildBuildings(net1, postdata, document, ScsAddIn.Studio.DocTypes[typeof(SchemaBuildingSettings)]);

            // Opens a view for every child of the report: the ones just saved.
            foreach (var item in document.Children)
            {
                var posdoc = item as IDocument;
                posdoc?.OpenView();
            }
        }
        private void CloseChildDocuments(IPersistent document)
        {
            var composite = document as IItemComposite;
            if (composite == null) return;
            // ToList takes a snapshot, so the loop runs over a fixed copy; Clear then empties the
            // live collection.
            foreach (var child in composite.Children.Cast<object>().ToList())
            {
                (child as IPersistent)?.Close();
            }
            composite.Children.Clear();
        }
        private void BuildBuildings(IAcadNet net, IDictionary<int, List<Post>> postdata, IDocument schemaReport, IItemType childDocumenType)
        {
            // SortedDictionary keeps building keys in ascending order, so children are created and
            // saved in index order.
            var buildings = new SortedDictionary<int, List<IAcadObject>>();
            var ports = new List<IScsPort>();
            AccumulateData(net, buildings, ports);
            foreach (var building in buildings)
            {
                var doc = CreateChild(schemaReport, childDocumenType);

                // Each child is saved in the report's folder under a localized name formatted with
                // the building index.
                var path = Path.GetDirectoryName(schemaReport.Path);
                path = PathCombiner.Combine(path,
                    string.Format(
                        LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ОтдельныйКорпус),
                        building.Key));
                var settings = doc.Object as SchemaBuildingSettings;
                if (settings != null)
                {
                    List<Post> postList;
                    // A post list is set only when postdata has an entry for this building index.
                    if (postdata.TryGetValue(building.Key, out postList))
                        settings.PostList = postList;
                    // The model is built from the data just set, and both the settings and the
                    // document are marked dirty before saving.
                    settings.SetData(building.Key, building.Value, net);
                    settings.CreateModel();
                    settings.IsDirty = true;
                }
                doc.IsDirty = true;
                doc.SaveAs(path);
            }
        }
        private void AccumulateData(IAcadNet net, IDictionary<int, List<IAcadObject>> dic, ICollection<IScsPort> ports)
        {
            foreach (var node in net.Nodes)
            {
                if (node is IScsPort)
                    ports.Add(node as IScsPort);

                var bo = node as IAreaContour;
                int index;
                // Contours without a building index, meaning neither ScsFloorContour nor
                // RoomContour, are skipped, as are contours with no area objects.
                if (bo == null || !TryGetBuildingIndex(bo, out index)) continue;
                var areaObjects = bo.AreaObjects;
                if (areaObjects.Count == 0)
                    continue;
                // The contour joins its own area objects; the Contains check keeps an object
                // shared by several contours of one building listed only once.
                areaObjects.Add(bo);
                if (!dic.ContainsKey(index)) dic.Add(index, new List<IAcadObject>());
                var list = dic[index];
                foreach (var areaObject in areaObjects)
                {
                    if (!list.Contains(areaObject))
                        list.Add(areaObject);
                }
            }
        }
        private static bool TryGetBuildingIndex(IAreaContour contour, out int buildingIndex)
        {
            var floorContour = contour as ScsFloorContour;
            if (floorContour != null)
            {
                buildingIndex = floorContour.BuildingIndex;
                return true;
            }
            var roomContour = contour as RoomContour;
            if (roomContour != null)
            {
                buildingIndex = roomContour.BuildingIndex;
                return true;
            }
            // Any other contour type reports failure with index 0.
            buildingIndex = 0;
            return false;
        }

        private IDocument CreateChild(IItemComposite document, IItemType childDocumentType)
        {
            // The new document is initialised with Create before it is added to the report's
            // children.
            var post = (IDocument)childDocumentType.Create();
            post.Create();
            document.Children.Add(post);
            return post;
        }
    }
}
