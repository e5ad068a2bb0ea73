/*
 * Models a vertical stand in a drawing net. Its StandType decides which ends are fixed, which
 * height properties are editable, which far-link entries it exposes and how its connection list is
 * built. Heights are kept in the base trace's LowEndHeightMm and UpEndHeightMm, and setting the
 * lower height also moves the 3D centre. Connections splits the span between UpHeight and
 * DownHeight at the levels from GetTracesLevels, taken from top to bottom. The main joint comes
 * from the injected IAcadNetService, and BridgeSegment creates and saves a child TraceSegment when
 * none exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net.VerticalObjects.PropertyReadOnly;
using static Prisarix.Acad.Net.VerticalObjects.PropertyReadOnly.PropertyReadOnly;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using static Prisarix.Studio.CollectionUtills;
using Prisarix.Utils;
using Prisarix.Extensions;
using IAcadMasterSlaveObject = Prisarix.Acad.IAcadMasterSlaveObject;
using IAcadNetService = Prisarix.Acad.IAcadNetService;
using StrPropertyMap = Prisarix.Acad.Net.VerticalObjects.StrMap.PropertyMap;
using StrCategoryProperty = Prisarix.Acad.Net.VerticalObjects.StrMap.CategoryProperty;

namespace Prisarix.Acad.Net.VerticalObjects
{
    public class AcadVerticalStand : AcadVerticalCanalTrace, IFarLinkObject, IVerticalStructureObject
    {
        /// <summary>
        /// Set once in the constructor and used only by GetVerticalStructMainObjectJoints to look
        /// up the stand's main joint.
        /// </summary>
        private readonly IAcadNetService _acadNetService;

        public const int Version = 6;

        [UgoProperty]
        [PropertyOrder(102)]
        [Property(Text = StrPropertyMap.StrVsType, Category = StrCategoryProperty.StrCatVertical, ReadOnly = true)]
        public VerticalStandType StandType { get; set; } = VerticalStandType.UpDown;

        /// <summary>
        /// Each instance gets its own pair of end references. TraceName starts as the display
        /// string of the StandType held when the body runs, which is UpDown from the property
        /// initializer.
        /// </summary>
        protected AcadVerticalStand(IAcadNet net, IAcadNetService acadNetService) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(acadNetService);
            Guard.ThrowIf.Argument.IsNull(net);

            _acadNetService = acadNetService;
            DownRef = new AcadObjectRef(this);
            UpRef = new AcadObjectRef(this);
            TraceName = TraceDefaultName;
        }

        /// <summary>
        /// Takes the net service from the platform container instead of from the caller.
        /// </summary>
        protected AcadVerticalStand(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IAcadNetService>()) { }

        /// <summary>
        /// UpDown fixes both ends, Down fixes only the lower end, and Up fixes only the upper end.
        /// </summary>
        public override bool IsDownFixed => StandType is VerticalStandType.Down or VerticalStandType.UpDown;
        public override bool IsUpFixed => StandType is VerticalStandType.UpDown or VerticalStandType.Up;

        /// <summary>
        /// Computed on each read, but the constructor copies it into TraceName only once. Changing
        /// StandType later does not rename the trace.
        /// </summary>
        public string TraceDefaultName => EnumManager.GetStringValue(StandType);

        /// <summary>
        /// Locked when the floor contour auto-sets stand heights, or when the stand is of type Up.
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = StrPropertyMap.StrNizSt, Category = StrCategoryProperty.StrCatVertical)]
        [DynamicPropertyReadOnly(typeof(StandTypeIsUpAndHeightIsReadOnly))]
        public override double DownHeight
        {
            get => LowEndHeightMm;
            set
            {
                // A value within epsilon of the stored height is ignored, so repeated identical
                // writes neither move the centre nor redraw.
                if (LowEndHeightMm.EqualsWithEpsilon(value))
                {
                    return;
                }

                LowEndHeightMm = value;

                // Only the lower height moves the 3D centre; the UpHeight setter stores its value
                // and redraws without doing this.
                SetCenter3DHeight(value);

                UpdateView(false);
            }
        }

        /// <summary>
        /// Locked when the floor contour auto-sets stand heights, or when the stand is of type
        /// Down.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = StrPropertyMap.StrVyssSt, Category = StrCategoryProperty.StrCatVertical)]
        [DynamicPropertyReadOnly(typeof(StandTypeIsDownAndHeightIsReadOnly))]
        public override double UpHeight
        {
            get => UpEndHeightMm;
            set
            {
                if (UpEndHeightMm.EqualsWithEpsilon(value))
                {
                    return;
                }

                UpEndHeightMm = value;

                UpdateView(false);
            }
        }


        /// <summary>
        /// Gives one entry for each end present in the type. UpDown yields the upper link (UpRef)
        /// and then the lower link (DownRef), Up yields only the upper one, and Down yields only
        /// the lower one.
        /// </summary>
        [Obsolete]
        List<AcadFarLink> IFarLinkObject.getFarLinks()
        {
            List<AcadFarLink> res = new List<AcadFarLink>();

            if (StandType is VerticalStandType.UpDown or VerticalStandType.Up)
            {
                AcadFarLink l0Far = new AcadFarLink
                {
                    isUp = true,
                    name = LocalizationManager.Localize(StrMap.PropertyMap.StrRvSystemPipe0),
                    objRef = UpRef
                };
                res.Add(l0Far);
            }

            if (StandType is VerticalStandType.UpDown or VerticalStandType.Down)
            {
                AcadFarLink l1Far = new AcadFarLink
                {
                    isUp = false,
                    name = LocalizationManager.Localize(StrMap.PropertyMap.StrRvSystemPipe1),
                    objRef = DownRef
                };
                res.Add(l1Far);
            }

            return res;
        }

        /// <summary>
        /// Each reference pointing at refObj is cleared by resetting its id. If both ends point at
        /// the same object, both are cleared.
        /// </summary>
        [Obsolete]
        void IFarLinkObject.RemoveLinkToObject(IAcadObject refObj)
        {
            if (DownRef.RefObject == refObj)
            {
                DownRef.AcId = default;
            }

            if (UpRef.RefObject == refObj)
            {
                UpRef.AcId = default;
            }
        }

        /// <summary>
        /// Returns the referenced object at the requested end only when that reference has a
        /// non-null id; otherwise it returns null.
        /// </summary>
        [Obsolete]
        protected override IAcadObject GetFarLinkTrace(bool isUpLevel)
        {
            if (isUpLevel)
            {
                if (!UpRef.AcId.IsNull)
                {
                    return UpRef.RefObject;
                }
            }
            else
            {
                if (!DownRef.AcId.IsNull)
                {
                    return DownRef.RefObject;
                }
            }

            return null;
        }

        [Obsolete]
        [UgoPropertyAttribute(PrpType = PropertyType.Object)]
        public AcadObjectRef UpRef { get; }

        [Obsolete]
        [UgoPropertyAttribute(PrpType = PropertyType.Object)]
        public AcadObjectRef DownRef { get; }


        #region IVerticalStructureObject

        /// <summary>
        /// A stand without a floor contour sorts before one with a contour. Otherwise the contours'
        /// own comparison is negated, which reverses their order. other is dereferenced without a
        /// check, so it must not be null.
        /// </summary>
        public int CompareTo(IVerticalStructureObject other)
        {
            IBuildingModelFloorContour contour = FloorContour;
            if (contour == null)
            {
                // With no floor contour this stand sorts first, and two objects without one are
                // equal.
                return other.FloorContour == null ? 0 : -1;
            }
            if (other.FloorContour == null)
            {
                return 1;
            }

            return contour.CompareTo(other.FloorContour) * -1;
        }

        /// <summary>
        /// The first area contour not flagged as main. The result is null if there is none or if it
        /// is not an IBuildingModelContour.
        /// </summary>
        public IBuildingModelContour RoomContour =>
            ((IAreaObject)this).AreaContours.FirstOrDefault(contour => !contour.MainContour) as IBuildingModelContour;

        public IEnumerable<VerticalStructureConnectionInfo> Connections
        {
            get
            {
                var list = new List<VerticalStructureConnectionInfo>();
                List<double> levels = GetTracesLevels();
                // Sorts descending. Example: UpHeight 9000, DownHeight 0, levels {3000, 6000} and
                // floor height 100 give the order [6000, 3000]. Items: length 3000 at 6000
                // (absolute 6100), length 3000 at 3000 (absolute 3100), then a final length of
                // 3000 down to 0.
                levels.InsertionSort((d, d1) => d.CompareTo(d1) * -1);

                ITraceVertical verticalTrace = this;
                IBuildingModelFloorContour floorContour = FloorContour;
                // Without a floor contour the absolute level equals the relative level.
                double floorHeight = floorContour?.FloorAbsolutHeight ?? 0;
                for (var index = 0; index < levels.Count; index++)
                {
                    var level = levels[index];
                    double height = index == 0 ? verticalTrace.UpHeight : levels[index - 1];
                    var item = new VerticalStructureConnectionInfo(height - level, level, level + floorHeight);
                    // Segments at and above the levels are drawn unless the stand is Down, and the
                    // bottom piece is drawn unless it is Up.
                    item.DrawTrace = StandType != VerticalStandType.Down;
                    list.Add(item);
                }


                if (levels.Count == 0)
                {
                    // With no levels, a single item covers the whole span from UpHeight to
                    // DownHeight.
                    list.Add(new VerticalStructureConnectionInfo(verticalTrace.UpHeight - verticalTrace.DownHeight, false));
                }
                else
                {
                    list.Add(new VerticalStructureConnectionInfo(levels.Last() - verticalTrace.DownHeight, false)
                    {
                        DrawTrace = StandType != VerticalStandType.Up
                    });
                }

                return list;
            }
        }

        public void UpdateHeightByFloor()
        {
            // Passes this stand to the inherited SetFloorHeights.
            SetFloorHeights(this);
        }

        #endregion

        /// <summary>
        /// Alias for TraceName. Name returns it as well, so a rename through either one changes the
        /// displayed name.
        /// </summary>
        public virtual string PostName
        {
            get => TraceName;
            set => TraceName = value;
        }

        #region IAcadObject

        public override string Name => PostName;

        #endregion

        /// <summary>
        /// The list holds at most one joint: the service's main joint, when it returns one.
        /// </summary>
        public override List<IJointObject> GetVerticalStructMainObjectJoints()
        {
            var result = new List<IJointObject>();

            IJointObject standJoint = _acadNetService.GetMainObjectJoint(this);

            if (standJoint != null)
            {
                result.Add(standJoint);
            }

            return result;
        }

        public override Type VerticalStructJointType => typeof(VerticalStructObjectJoint);
        public override Type VerticalStructSegmentType => typeof(VerticalStructSegment);
        public override Type VerticalStructLinkupType => typeof(VerticalStructLinkup);
        public override Type VerticalStructCuttingSegmentType => typeof(VerticalStructCuttingSegment);

        public override Type VerticalStructConsumerType => typeof(VerticalStructConsumer);

        public override IVerticalStructHorizontalTraceResolver HorizontalTraceResolver =>
            NetBuilder.VerticalStructObject.VerticalStructHorizontalTraceResolver.Instance;

        public ITraceSegment BridgeSegment
        {
            get
            {
                // Reuses the first TraceSegment child when there is one. Because the created
                // segment is added as a child, later reads find it instead of creating another.
                TraceSegment bridgeSegment = ContentList.FirstOrDefault(child => child is TraceSegment) as TraceSegment;

                return bridgeSegment ?? CreateBridgeSegment();
            }
        }

        private ITraceSegment CreateBridgeSegment()
        {
            // Created on the stand's own paper id and marked with SegmentId -1. The segment is
            // attached as a child and the stand is saved before the segment is returned.
            TraceSegment segment = Net.ObjectFactory.CreateDo<TraceSegment>(AcId.paperId);

            segment.SegmentId = -1;

            AddChild(segment);

            Save();

            return segment;
        }
    }
}
