/*
 * Places case points at trace joints where at least three canals meet and one cable group has
 * segments in three or more of them. SetCasePoints loads a fresh net and first moves existing case
 * points to their segment's layer if the project setting asks for it. It then collects the
 * qualifying joints, grouped by paper id. For each paper it creates and links a point per joint
 * inside a database-setter scope for that joint's paper. IsEmptyCaseJoint stores the joint's
 * height as a side effect, and CreateNewPoint later reads it as the mounting height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl;
using Prisarix.CAE;
using Prisarix.Common;
using Prisarix.Common.Nets;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static System.String;
using Prisarix.Common.Guard;
using ErrCode = Prisarix.Acad.ErrCode;

namespace Prisarix.Electrica.Module.CaseInstaller
{
    [Component]
    public sealed class ElCaseInstallerService : IElCaseInstallerService
    {
        private readonly IAcadArxService _acadArxService;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IEngProjectService _engProjectService;
        private readonly ICwCadDocService _cwCadDocService;
        private readonly IAcadWoLinker _acadServicesLinkService;
        private readonly IAcadNetFactory _netFactory;
        private readonly IProjectSettingService _projectSettingService;

        /// <summary>
        /// Passed to GetChildren in IsEmptyCaseJoint so that only group segments are returned from
        /// each canal.
        /// </summary>
        private Type GroupSegmentType
        {
            get { return typeof(ElGroupSegment); }
        }

        public ElCaseInstallerService(IAcadArxService acadArxService, IWoObjectFactory woObjectFactory,
            IAcadDBSetter acadDBSetter, IWoUgoManager woUgoManager, IEngProjectService engProjectService,
            ICwCadDocService cwCadDocService, IAcadWoLinker acadServicesLinkService, IAcadNetFactory netFactory,
            IProjectSettingService projectSettingService)
        {
            ThrowIf.Argument.IsNull(projectSettingService, nameof(projectSettingService));
            ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
            ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _acadArxService = acadArxService;
            _woObjectFactory = woObjectFactory;
            _acadDBSetter = acadDBSetter;
            _woUgoManager = woUgoManager;
            _engProjectService = engProjectService;
            _cwCadDocService = cwCadDocService;
            _acadServicesLinkService = acadServicesLinkService;
            _netFactory = netFactory;
            _projectSettingService = projectSettingService;
        }

        public void SetCasePoints()
        {
            // A new net is built and loaded on every call, so the joint search reflects the
            // current database and not an earlier snapshot.
            var net = _netFactory.NewNet();
            net.Load();

            // Existing case points are re-layered before new points are created.
            // SetCasePointsLayer returns at once unless the layer mode is BySegmentLayer.
            SetCasePointsLayer(net);

            var papersWithJoints = GetJointsByPapers(net);
            string paperName, curPaperName;
            foreach (var entryPaper in papersWithJoints)
            {
                _engProjectService.GetPaperName(entryPaper.Key, out paperName);
                // A paper whose name cannot be resolved is skipped entirely, so none of its joints
                // get points.
                if (IsNullOrEmpty(paperName))
                    continue;
                // If the drawing is open, it must become the current drawing, or the paper is
                // skipped. If it is not open, its joints are still processed through the database
                // setter below.
                if (_cwCadDocService.IsDrawningOpened(paperName))
                {
                    _cwCadDocService.ActivateAcadDrawing(paperName);
                    _cwCadDocService.GetCurrentDwg(out curPaperName);
                    if (curPaperName != paperName)
                        continue;
                }

                foreach (var joint in entryPaper.Value)
                {
                    // The paper id stored in the joint's AcId selects the database used while the
                    // point is created and linked.
                    using (new DisposableDataBaseSetter(joint.AcId.paperId, _acadDBSetter))
                    {
                        ObjectId pointId;
                        // The height passed here is the one IsEmptyCaseJoint wrote while this
                        // joint was being selected: the highest canal trace height at the joint.
                        var point = CreateNewPoint(joint, ((IAcadNode)joint).AreaPosition, joint.CaseJointHeight, out pointId);
                        if (point != null)
                            _acadServicesLinkService.LinkToNode(joint.AcId, point.AcId, 0);
                        // These calls run even when no point was created for the joint.
                        _acadServicesLinkService.CheckEvents();
                        _acadServicesLinkService.CommandEnded();
                    }
                }
            }
        }

        private void SetCasePointsLayer(IAcadNet net)
        {
            if(_projectSettingService.CableSettings.CabelProperties.CasePointLayerMode != ElCasePointLayerMode.BySegmentLayer)
                return;

            foreach (var casePoint in net.GetNodes<ElCasePoint>())
            {
                Guard.ThrowIf.Variable.IsNull(casePoint, nameof(casePoint));
                // Only the first joint returned is used. A case point with no such joint keeps its
                // current layer.
                var joint = casePoint.GetVerticalStructMainObjectJoints().FirstOrDefault();
                if (joint != null)
                    SetCasePointLayer(casePoint, joint);
            }
        }

        private void SetCasePointLayer(
            AcadNode casePoint,
            INode joint)
        {
            // The mode is checked again because CreateNewPoint calls this method directly, without
            // going through SetCasePointsLayer.
            if (_projectSettingService.CableSettings.CabelProperties.CasePointLayerMode != ElCasePointLayerMode.BySegmentLayer)
                return;

            // The layer comes from the first connected trace segment whose real trace is an
            // IScsTrace. If there is none, or the point already uses that layer name, nothing
            // changes.
            var layer = joint.Nodes.OfType<ITraceSegment>().Select(ts => ts.RealTrace).OfType<IScsTrace>().FirstOrDefault()?.Layer;
            if (layer == null)
                return;
            if (casePoint.Layer?.LayerName == layer.LayerName)
                return;
            casePoint.SetAcadLayer(layer.LayerName);
        }

        private Dictionary<int, List<AcadJoint>> GetJointsByPapers(IAcadNet net)
        {
            // Example: qualifying joints a and b on paper 3 and c on paper 5 give {3: [a, b], 5:
            // [c]}. Joints with paper id 0 or less are dropped.
            var paperSubJoints = new Dictionary<int, List<AcadJoint>>();
            foreach (var j in GetEmptyCaseJoints(net))
            {
                var paperId = j.AcId.paperId;
                if (paperId <= 0)
                    continue;
                List<AcadJoint> sjList;
                if (!paperSubJoints.TryGetValue(paperId, out sjList))
                {
                    sjList = new List<AcadJoint>();
                    paperSubJoints.Add(paperId, sjList);
                }
                sjList.Add(j);
            }
            return paperSubJoints;
        }

        /// <summary>
        /// Returns null if the EL_CASE_POINT symbol data is missing (after a localized console
        /// message) or if the factory result is not an ElCasePoint. pointId stays a default
        /// ObjectId unless the factory callback ran.
        /// </summary>
        private ElCasePoint CreateNewPoint(IAcadObject joint, Point3d pos, double height, out ObjectId pointId)
        {
            ObjectId oId;
            var net = joint.Net;
            pointId = new ObjectId();
            WoUgoData ugoData;

            if (_woUgoManager.GetUgoData("EL_CASE_POINT", out ugoData) != ErrCode.Ok)
            {
                _acadArxService.acadConsoleWrite(
                    $"\n{ElectricaCoreLocalizationDictionary.НеНайденоУГОТочкиРазветвления_.GetLocalizedString()}");
                return null;
            }
            oId = new ObjectId();

            var casePoint =
                _woObjectFactory.CreateObject(net, ugoData, typeof(ElCasePoint),
                    wrapper =>
                    {
                        // The callback places the point at the joint position, turns off volume
                        // incut and captures the new object's id for the out parameter.
                        wrapper.WoElement.Center = pos;
                        wrapper.VolumeIncut = false;
                        oId = wrapper.ObjId;
                    }) as ElCasePoint;

            pointId = oId;
            if (casePoint == null)
                return null;
            SetCasePointLayer(casePoint, joint);
            casePoint.MountingHeightMm = height;
            // SaveMe runs only after both the layer and the mounting height are set.
            casePoint.SaveMe();
            return casePoint;
        }

        private List<AcadJoint> GetEmptyCaseJoints(IAcadNet net)
        {
            return net.Nodes.OfType<AcadJoint>().Where(IsEmptyCaseJoint).ToList();
        }

        /// <summary>
        /// A joint qualifies only if every connected node is a trace segment backed by an ScsTrace,
        /// at least three of those traces have canals, and some group id appears at least three
        /// times among the canals' group segments.
        /// </summary>
        private bool IsEmptyCaseJoint(AcadJoint acadJoint)
        {
            if (acadJoint == null)
                return false;


            var listCanal = new List<IScsCanal>();
            IDictionary<GlobalId, List<ElGroupSegment>> dict = new Dictionary<GlobalId, List<ElGroupSegment>>();
            var maxHeight = double.MinValue;


            foreach (var node in acadJoint.Nodes)
            {
                // One connected node without an ScsTrace rejects the whole joint. Traces without a
                // canal are allowed but count toward neither the canal list nor the height.
                var scsTrace = (node as ITraceSegment)?.RealTrace as ScsTrace;
                if (scsTrace == null)
                    return false;
                var canalSegment = scsTrace.TraceCanal;
                if (canalSegment != null)
                {
                    listCanal.Add(canalSegment);

                    if (scsTrace.Height > maxHeight)
                        maxHeight = scsTrace.Height;
                }
            }

            if (listCanal.Count < 3)
                return false;



            // Segments are counted per GroupId across all canals. As soon as one group reaches
            // three, the search stops. Example: canals A, B and C each hold a segment of group G,
            // so the third one found makes the count 3 and the joint qualifies. The count is of
            // segments, so two segments of G in one canal both count.
            foreach (var item in listCanal)
            {
                foreach (ElGroupSegment obj in ((IAcadObject)item).GetChildren<ElGroupSegment>(GroupSegmentType))
                {
                    var id = obj.GroupId;
                    List<ElGroupSegment> grpl;
                    if (!dict.TryGetValue(id, out grpl))
                    {
                        grpl = new List<ElGroupSegment>();
                        dict.Add(id, grpl);
                    }

                    grpl.Add(obj);
                    if (grpl.Count >= 3)
                    {
                        // The height is written only for joints that qualify. Rejected joints keep
                        // their previous CaseJointHeight.
                        acadJoint.CaseJointHeight = maxHeight;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
