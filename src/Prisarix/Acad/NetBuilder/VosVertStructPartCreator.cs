/*
 * Builds or reuses the parts of a vertical structure: segments, joints, linkups, and device
 * attachments. VosHLevelData is shared state. UsedObjects stops one child from being handed out
 * twice, and OrderedStruct records parts in the order they are requested, so callers must request
 * parts in structure order. NextVerticalObject is the common path. It reuses an unused child of
 * the requested type, or creates one through the factory, adds it to the parent and marks vsData
 * modified. In both cases it then clears the part's nodes and records it.
 */
using JetBrains.Annotations;

using Prisarix.Acad.Ifaces;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder
{
    internal sealed class VosVertStructPartCreator : IVosVertStructPartCreator
    {
        private readonly IVosPartsFactory _partsFactory;

        internal VosVertStructPartCreator([NotNull] IVosPartsFactory partFactory)
        {
            _partsFactory = partFactory;
        }

        public IVerticalStructSegment CreateSegment(
            [NotNull] ITraceVertical verticalTrace,
            [NotNull] IAcadObject parent,
            [NotNull] VosHLevelData vsData,
            [NotNull] AcadHeightLevel prevLevel,
            [NotNull] AcadHeightLevel curLevel,
            IVerticalStructSegment? prevSeg,
            IVerticalStructSegment? remainingSegment)
        {
            ThrowIf.Argument.IsNull(verticalTrace);
            ThrowIf.Argument.IsNull(parent);
            ThrowIf.Argument.IsNull(vsData);
            ThrowIf.Argument.IsNull(prevLevel);
            ThrowIf.Argument.IsNull(curLevel);
            var devices = curLevel.LevelPipes.Select(level => level.Pipe).WhereNotNull();
            var prevLevelDevice = prevLevel.LevelPipes.Select(level => level.Pipe).WhereNotNull();
            IVerticalStructSegment retSeg;
            var isNewObject = false;
            // A segment is cutting when the current and previous levels share a pipe. This is the
            // same test RemainingSegmentsProvider uses for its gaps.
            if (devices.Intersect(prevLevelDevice).Any() == false)
            {
                retSeg = NextVerticalObject<IVerticalStructSegment>(parent,
                    vsData,
                    verticalTrace.VerticalStructSegmentType,
                    remainingSegment, out isNewObject);
            }
            else
            {
                // The as cast turns a remaining segment that is not a cutting segment into null,
                // which forces a new cutting segment.
                retSeg = NextVerticalObject<IVerticalStructCuttingSegment>(parent,
                    vsData,
                    verticalTrace.VerticalStructCuttingSegmentType,
                    remainingSegment as IVerticalStructCuttingSegment, out isNewObject);
            }
            // Heights are written on every call, whether the segment is reused or new.
            retSeg.HeightUp = prevLevel.Level;
            retSeg.HeightDown = curLevel.Level;
            // Only newly created segments copy settings from the previous segment. Reused segments
            // keep their own.
            if (prevSeg != null && isNewObject)
            {
                retSeg.InitializeWith(prevSeg);
            }

            return retSeg;
        }

        public IDataJoint CreateJoint(ITraceVertical vertTrace,
            IAcadObject parent,
            VosHLevelData vsData,
            AcadHeightLevel curLevel)
        {
            // The joint is the first unused child of type Joint, placed at vsData's X and Y and
            // the level's height.
            var curJoint = NextVerticalObject<IDataJoint>(parent, vsData, typeof(Joint), null);
            curJoint.Position = new Point3d(vsData.Position.X, vsData.Position.Y, curLevel.Level);
            curJoint.NotUseInVosLinking = false;
            AddEquipmentToJoint(vertTrace, parent, curJoint, curLevel, vsData);
            curJoint.JointTraceType = curLevel.LevelType;
            return curJoint;
        }

        public void AddLinkupToJoint(IDataJoint curJoint,
            ITraceVertical vertTrace,
            IAcadObject parent,
            VosHLevelData vsData,
            AcadHeightLevel curLevel,
            IReadOnlyList<double> linkupHeights)
        {
            AcadLevelPipe? upCork = null;
            AcadLevelPipe? downCork = null;
            var linkType = VerticalStructLinkupType.None;
            // The level type sets an angle link. A cork pipe then overrides it. If both an up cork
            // and a down cork exist, DownCork wins because it is assigned last.
            if (curLevel.LevelType == AcadJointType.UP)
            {
                linkType = VerticalStructLinkupType.UpAngle;
            }

            if (curLevel.LevelType == AcadJointType.DOWN)
            {
                linkType = VerticalStructLinkupType.DownAngle;
            }

            foreach (var level in curLevel.LevelPipes)
            {
                if (level.JointType == AcadJointType.UP)
                {
                    upCork = level;
                }

                if (level.JointType == AcadJointType.DOWN)
                {
                    downCork = level;
                }
            }

            if (upCork != null || downCork != null)
            {
                if (upCork != null)
                {
                    linkType = VerticalStructLinkupType.UpCork;
                }

                if (downCork != null)
                {
                    linkType = VerticalStructLinkupType.DownCork;
                }
            }

            // The filter picks which existing linkup to reuse by height. When it returns null, a
            // new linkup is created.
            var linkup = NextVerticalObject<IVerticalStructLinkup>(parent,
                vsData,
                vertTrace.VerticalStructLinkupType,
                GetVerticalTrace(
                    curLevel.Level,
                    parent.ContentList.OfType<IVerticalStructLinkup>().Select(v => v.Height),
                    linkupHeights));
            linkup.LinkType = linkType;
            // The height is written, and vsData marked modified, only when it differs by more than
            // 1e-5.
            if (!linkup.Height.EqualsWithEpsilon(curLevel.Level, 0.00001))
            {
                linkup.Height = curLevel.Level;
                vsData.Modify();
            }

            curJoint.Linkup = linkup;
            linkup.InitializeWith(curLevel);
        }

        /// <summary>
        /// Builds the selector for a reusable linkup. If an existing linkup height exactly equals
        /// the level, the linkup at that height is chosen. If the existing and new height lists
        /// differ in count, nothing is reused. Otherwise the linkup at the first existing height
        /// absent from the new list is reused. Example: existing [10, 5], new [10, 4], level 4
        /// gives old height 5, so that linkup moves to 4.
        /// </summary>
        private Func<IEnumerable<IVerticalStructLinkup>, IVerticalStructLinkup?> GetVerticalTrace(double currentLevel,
            IEnumerable<double> pipe,
            IEnumerable<double> newPipe)
        {
            ThrowIf.Argument.IsNull(pipe);
            ThrowIf.Argument.IsNull(newPipe);
            var pipe1 = pipe.ToList();
            var newPipe1 = newPipe.ToList();
            if (pipe1.Contains(currentLevel))
            {
                return linkups => linkups.FirstOrDefault(l =>
                    l.Height.EqualsWithEpsilon(currentLevel, 0.00001));
            }

            if (pipe1.Count != newPipe1.Count)
            {
                return _ => null;
            }

            var oldLinkupHeight = pipe1.Except(newPipe1).FirstOrDefault();
            return linkups => linkups.FirstOrDefault(l =>
                l.Height.EqualsWithEpsilon(oldLinkupHeight, 0.00001));
        }

        private T NextVerticalObject<T>([NotNull] IAcadObject parent,
            [NotNull] VosHLevelData vsData,
            [NotNull] Type vsoType,
            Func<IEnumerable<T>, T?>? filter = null) where T : class, IVerticalStructObject
        {
            // Without a filter, the first unused child of the type is taken. With one, the filter
            // chooses among unused children and may return null.
            var vertObj = filter == null
                ? parent.GetChildren<T>(vsoType)
                    .FirstOrDefault(vso => !vsData.UsedObjects.Contains(vso))
                : filter.Invoke(parent.GetChildren<T>(vsoType).Where(inst => !vsData.UsedObjects.Contains(inst)));
            return NextVerticalObject(parent, vsData, vsoType, vertObj, out _);
        }

        private T NextVerticalObject<T>([NotNull] IAcadObject parent,
            [NotNull] VosHLevelData vsData,
            [NotNull] Type vsoType,
            T? vertObj, out bool isNewObject) where T : class, IVerticalStructObject
        {
            isNewObject = false;
            if (vertObj is null)
            {
                vertObj = _partsFactory.GetVerticalObject<T>(parent.Net, parent.AcId.paperId, vsoType);
                parent.ContentList.Add(vertObj);
                isNewObject = true;
                vsData.Modify();
            }

            // Nodes are cleared so the caller rebuilds links from scratch on each pass.
            vertObj.Nodes.RemoveAll();
            vsData.OrderedStruct.Add(vertObj);
            vsData.UsedObjects.Add(vertObj);

            return vertObj;
        }

        /// <summary>
        /// Heights come from levels that are not the upper object joint and hold no
        /// vertical-structure device, in HLevels order.
        /// </summary>
        public IReadOnlyList<double> GetLinkupHeights(ITraceVertical vertTrace, VosHLevelData vsData)
        {
            var linkupHeights = new List<double>();
            foreach (var curLevel in vsData.HLevels)
            {
                if (!curLevel.IsUpperObjectJoint)
                {
                    var containsVsDevice = false;
                    foreach (var level in curLevel.LevelPipes)
                    {
                        if (level.Pipe is IVerticalStructDevice)
                        {
                            containsVsDevice = true;
                            break;
                        }
                    }

                    if (!containsVsDevice)
                    {
                        linkupHeights.Add(curLevel.Level);
                    }
                }
            }

            return linkupHeights;
        }

        /// <summary>
        /// Each device is recorded in OrderedStruct. On a leaf object, a consumer gets its own
        /// joint at the same position, excluded from VOS linking and holding the consumer. The
        /// consumer's join segment, set to zero length, links that joint to curJoint. Every other
        /// device is attached directly to curJoint.
        /// </summary>
        private void AddEquipmentToJoint(ITraceVertical vertTrace,
            IAcadObject parent,
            IJointObject curJoint,
            AcadHeightLevel curLevel,
            VosHLevelData vsData)
        {
            foreach (var level in curLevel.LevelPipes)
            {
                if (level.Pipe is IVerticalStructDevice vsDevice)
                {
                    vsData.OrderedStruct.Add(vsDevice);
                    if (vsDevice is IVerticalStructConsumer vsConsumer)
                    {
                        if (vertTrace is ITraceVerticalObject { IsLeafObject: true })
                        {
                            var joint = NextVerticalObject<IDataJoint>(parent, vsData, typeof(Joint), null);
                            joint.Position = curJoint.Position;
                            joint.NotUseInVosLinking = true;
                            joint.Nodes.Add(vsConsumer.Consumer);
                            var jointSegment = vsConsumer.JoinSegment;
                            jointSegment.SegmentLength = 0;
                            jointSegment.Nodes.Add(curJoint);
                            jointSegment.Nodes.Add(joint);
                            continue;
                        }
                    }

                    curJoint.Nodes.Add(vsDevice);
                }
            }
        }
    }
}
