/*
 * Represents a vertical pipe section whose content is placed at positions taken from the traces
 * connected to it. A section counts as single-thread when it has no TbVerticalPipeJoint children;
 * it then uses the thread id derived from SystemPrp. Otherwise each joint carries its own
 * ThreadId. GetPositionByThreadId turns a thread id into a point on the matching connected trace.
 * The 3D views, the building model objects and the 2D tubes are all placed from that point.
 * Recalculating the view refreshes the structure before the base class redraws.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>Вертикальный участок</summary>
    [NoteTable(Text = PipingCommonLocalizationDictionary.ВертикальныйУчасток)]
    [UgoType(UgoType.TbVerticalPipe, Text = PipingCommonLocalizationDictionary.ВертикальныйУчасток, Version = 16)]
    public sealed class TbVerticalPipe : TbVerticalTrace, ITbObject, ICustomTubeConnectionVerticalTrace, Prisarix.CAE.Module.IVerticalTrace
    {
        /// <summary>
        /// Used only by GenerateModelObjects to produce the structure objects for each position.
        /// </summary>
        private readonly ITbVerticalTraceStructService _tbVerticalTraceStructService;

        public const int Version = 16;

        /// <summary>
        /// Resolves the container and the structure service from CwPlatform and chains to the full
        /// constructor.
        /// </summary>
        public TbVerticalPipe(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>(), CwPlatform.ResolveNotNull<ITbVerticalTraceStructService>())
        {            
        }

        public TbVerticalPipe(IAcadNet net, IContainer container, ITbVerticalTraceStructService tbVerticalTraceStructService) : base(net, container)
        {
            // A null service throws here, before any state is assigned.
            Guard.ThrowIf.Argument.IsNull(tbVerticalTraceStructService, nameof(tbVerticalTraceStructService));
            _tbVerticalTraceStructService = tbVerticalTraceStructService;

            TitleName = LocalizationManagerExtension.GetLocalizedString<PipingCommonLocalizationDictionary>(PipingCommonLocalizationDictionary.ВертикальныйУчасток);

            // Image is computed from SystemId, so a SystemId change also raises a change
            // notification for Image.
            PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
                               {
                                   if (e.PropertyName == nameof(SystemId))
                                        NotifyPropertyChanged(nameof(Image));
                               };
        }

        protected override void OnRecalcView()
        {
            // The structure is refreshed first so that the base recalculation works on current
            // content.
            UpdateStructure();
            WoGraphicContext.IsWoGraphicsVisible = true;
            base.OnRecalcView();
        }
        [NoteField(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода)]
        public override string SystemPrpNote
        {
            get
            {
                // Takes the note of the first connected trace and falls back to the base note when
                // nothing is connected.
                var traceData = GetConnectedTraces().FirstOrDefault();

                return traceData == null ? base.SystemPrpNote : traceData.SystemPrpNote;
            }
        }

        private bool IsOneThreadPipe()
        {
            // The section is single-thread when none of its direct content items is a joint.
            return !ContentList.OfType<TbVerticalPipeJoint>().Any();
        }

        protected override List<IViewPart> GetStructure3DViews(Point3d offsetVec = default(Point3d))
        {
            // Returns an empty list when the section has no content or no connected traces. For a
            // single-thread section, the whole content is shifted by the thread position minus
            // AreaPosition. For example, AreaPosition (0,0,0) and a thread end at (100,0,0) give
            // an offset of (100,0,0).
            var viewPart = new List<IViewPart>();
            var connList = GetConnectedTraces();

            if (ContentList.Count == 0 || connList.Count == 0)
                return viewPart;

            if (IsOneThreadPipe())
            {
                var threadHelper = new ThreadIdHelper();
                var threadId = threadHelper.GetThreadId(SystemPrp);
                var newPosition = GetPositionByThreadId(connList, threadId);

                if (newPosition.IsInvalid == false)
                    offsetVec += newPosition - AreaPosition;
            }

            foreach (var node in ContentList)
            {
                var joint = node as TbVerticalPipeJoint;
                // Each joint adds its own thread offset on top of the shared offset. Other nodes
                // use only the shared offset.
                var offset = offsetVec;
                if (joint != null)
                {
                    var newPosition = GetPositionByThreadId(connList, joint.ThreadId);
                    if (newPosition.IsInvalid == false)
                        offset += newPosition - AreaPosition;
                }
                else if (node != null)
                {
                    // Every non-joint child must implement I3DObjectView, because the direct cast
                    // throws otherwise.
                    var points = ((I3DObjectView)node).Get3DView();

                    foreach(var point in points)
                    {
                        point.Move(offsetVec.X, offsetVec.Y, offsetVec.Z);
                    }

                    viewPart.AddRange(points);
                }

                // Runs for joints and non-joints alike, using the per-node offset.
                viewPart.AddRange(GetStructureObject3DViews(offset, node));
            }

            return viewPart;
        }

        public Point3d GetPositionByThreadId(List<TbTrace> connTraces, string threadId)
        {
            // Picks the first connected trace that carries the thread and returns Invalid when no
            // trace does. Callers test IsInvalid before they use the result.
            var trace = connTraces.FirstOrDefault(tr => tr.Threads.Select(thread => thread.ThreadId).Contains(threadId));
            if (trace == null)
                return Point3d.Invalid;

            var position = AreaPosition;
            var cpIndex = trace.GetCpIndexByPosition(position);
            // The thread end point is used only when the section sits at index 0 or 1 of the
            // trace. Any other index keeps AreaPosition.
            if (cpIndex == 0 || cpIndex == 1)
                return trace.GetThreadEndPoint(threadId, cpIndex, true);
            return position;
        }
        
        public Point3d GetPositionByVerticalObject(VsDataObject tbVerticalObject)
        {
            var connList = GetConnectedTraces();
            // An object nested inside a joint is placed by that joint's thread. Any other object
            // is placed by the thread derived from SystemPrp.
            var parent = tbVerticalObject.GetParent<TbVerticalPipeJoint>() as TbVerticalPipeJoint;
            if (parent != null)
                return GetPositionByThreadId(connList, parent.ThreadId);

            var threadHelper = new ThreadIdHelper();
            var threadId = threadHelper.GetThreadId(SystemPrp);

            return GetPositionByThreadId(connList, threadId);
        }

        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var result = new List<IBuildingModelObject>();
            var connList = GetConnectedTraces();

            if (IsOneThreadPipe() == false)
            {
                // Emits one set of structure objects per joint. Joints whose thread resolves to no
                // trace are skipped, so the result can be empty.
                var joints = GetChildren<TbVerticalPipeJoint>();

                foreach (var joint in joints)
                {
                    var position = GetPositionByThreadId(connList, joint.ThreadId);
                    if (position.IsInvalid == false)
                        result.AddRange(_tbVerticalTraceStructService.GenerateStructureObjects(joint, joint.SystemId, position));
                }
                return result;
            }
            
            var newPosition = GetPositionByThreadId(connList, new ThreadIdHelper().GetThreadId(SystemPrp));
            // A single-thread section falls back to its own AreaPosition when the thread is not
            // found.
            var posToGenerate = newPosition.IsInvalid ? AreaPosition : newPosition;
            result.AddRange(_tbVerticalTraceStructService.GenerateStructureObjects(this, SystemId, posToGenerate));

            return result;
        }

        protected override void Redraw2D()
        {
            DrawTubes2D();
        }

        private void DrawTubes2D()
        {
            var connTraces = GetConnectedTraces();

            if (connTraces.Count == 0)
                return;

            // A connected trace with more than one thread that is shown as Multiple takes
            // precedence. In that case one tube is drawn per joint instead of a single tube.
            var multipleTrace = connTraces.FirstOrDefault(trace => trace.Threads.Count > 1 && trace.SchemaVisualization == TbSchemaVisualization.Multiple);
            if (multipleTrace != null)
            {
                DrawMultipleTubes(multipleTrace);
                return;
            }

            // A null argument makes GetPipeMaxDiameter work on the section itself rather than on a
            // joint.
            var maxDiameter = GetPipeMaxDiameter(null);
            var partLayer = GetMaxPipePartLayer(this);
            var trace = connTraces.FirstOrDefault();

            if (trace != null)
            {
                if (string.IsNullOrEmpty(partLayer))
                    partLayer = trace.LayerName;

                // The single tube is drawn at the zero offset, which is the section's own
                // position. Its layer comes from the widest part, or from the first trace's layer
                // when no part supplies one.
                DrawSingleTube(new Point3d(), partLayer, maxDiameter);
            }
        }

        private string GetMaxPipePartLayer(IAcadObject container)
        {
            // Returns null when there are no parts, so the caller can substitute the trace layer.
            var containerParts = container.GetChildrenRecursively<TbVerticalPipePart>();

            if (containerParts.Count == 0)
                return null;

            // Parts without a PipeDb count as diameter 0 when the widest part is chosen.
            var maxPart = containerParts.MaxBy(part => part.PipeDb?.Diameter ?? 0.0);

            if (maxPart == null)
                return string.Empty;

            var layerService = CwPlatform.ResolveNotNull<IWaterTubeConfigurationLayerService>();
            return layerService.GetLayerFor(maxPart);
        }

        private void DrawMultipleTubes(TbTrace trace)
        {
            // The index is computed once at AreaPosition and shared by all joints.
            var cpIndex = trace.GetCpIndexByPosition(AreaPosition);

            foreach (var obj in ContentList)
            {
                var joint = obj as TbVerticalPipeJoint;
                // Joints without any IVerticalPart content draw nothing.
                if (joint != null && joint.ContentList.OfType<IVerticalPart>().Any())
                {
                    var partLayer = GetMaxPipePartLayer(joint);
                    var maxDiameter = GetPipeMaxDiameter(joint);
                    var point = trace.GetThreadEndPoint(joint.ThreadId, cpIndex, false);
                    if (point.IsInvalid == false)
                        DrawSingleTube(point - AreaPosition, partLayer, maxDiameter);
                }
            }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbPipe.EmptyObjRef;
        }

        public override Enum Image
        {
            get
            {
                var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId);
                // An unknown system falls back to network type 0 when the image is chosen.
                return WsSystemConfigurationSettings.ImageBySystem((TbNetType)(system?.WaterSystemType ?? 0));
            }
        }

        public bool IsAllowedConnection(int verticalTraceSystemId, int horizontalTraceSystemId)
        {
            // Any pair of vertical and horizontal system ids is accepted.
            return true;
        }

        public override bool Show2DUgo => false;

        public override void OnVerticalStructUpdate(string threadId)
        {
            // Only a section without a complex owner takes its system name from the thread id.
            if (ComplexOwnerId.IsNull)
                SystemPrp = ThreadIdHelper.GetSystemName(threadId);
        }
    }
}
