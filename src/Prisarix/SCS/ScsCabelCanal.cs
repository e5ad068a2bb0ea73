/*
 * Models a cable channel run on a trace and turns it into section geometry and building model
 * objects, one set per parallel channel. GetGeomParts and GetModelObjects both call
 * GetGeomSectionAtIndex for each index below CanalCount. That method builds a box section from the
 * catalog depth and width, with a floor of 10 on each, and offsets each copy across the trace. On
 * vertical traces each channel becomes one rotated element model placed at the trace position.
 * Otherwise the parent must be an ScsTrace, and each channel becomes one connector model per
 * thread extension. Catalog data is read through Db, whose CableCanal may be null; names and sizes
 * then fall back to "-", the base format and 10 by 10.
 */
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.IfcTools.TypesConfiguration;
using Prisarix.Settings;
using Prisarix.Utils.Point3d;
using System ;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.Acad.Objects;
using Prisarix.Data;
using Prisarix.Utils;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.BoM;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.Collections.ObjectModel;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.Extensions;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Объект "Кабельный желоб"
    /// </summary>
    [Serializable]
    [UgoType((int)ScsDevices.CabelCanal, Text = WireCommonLocalizationDictionary.ScsCabelCanalUgoName, Version = Version)]
    [IfcType(typeof(ScsTrace))]
    public sealed class ScsCabelCanal : ScsCanal, IScsCabelCanal
    {
        /// <summary>
        /// Main constructor; the settings service is handed straight to the base canal.
        /// </summary>
        public ScsCabelCanal(IAcadNet net, ISettingsService settingsService)
            : base(net, settingsService)
        {
        }

        /// <summary>
        /// Resolves the settings service from the platform container and chains to the main
        /// constructor.
        /// </summary>
        public ScsCabelCanal(IAcadNet net) :
            this(net, CwPlatform.ResolveNotNull<ISettingsService>())
        {
        }

        /// <inheritdoc />
        [SpecField(Text = PlatformLocalizationDictionary.DbPosName)]
        public DbCcMountSystem Db => DbRef as DbCcMountSystem;

        /// <inheritdoc />
        /// <summary>
        /// Текущая версия класса
        /// </summary>
        public const int Version = 20;

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef() => DbCanalMountSystem.EmptyObjRef;

        /// <inheritdoc />
        [PropertyOrder(110)]
        [Property(Text = PlatformLocalizationDictionary.DbPosName, Category = PlatformLocalizationDictionary.CommonCategoryName, ReadOnly = true)]
        public override string DbCanalName
          => Db.CableCanal is null ? "-" : CanalCount > 1 ? CanalCount + "x" + Db.CableCanal.DbName : Db.CableCanal.DbName;


        /// <summary>
        /// Catalog cable channel of the mount system, which is null when the mount system carries
        /// none.
        /// </summary>
        public DbScsCabelCanal CabelCanal => Db.CableCanal;

        /// <summary>
        /// Размерность объемов вырезов
        /// </summary>
        public override string SizesFormattedString(string volumeName)
        {
            // The null-conditional sends both a missing mount system and a missing catalog channel
            // to the base formatting.
            if (Db?.CableCanal != null)
            {
                // Depth comes first, then width, so depth 60 and width 40 give "60x40".
                return Db.CableCanal.CabelDepth.ToInvariantString() + "x" + Db.CableCanal.CabelWidth.ToInvariantString();
            }
            else
            {
                return base.SizesFormattedString(volumeName);
            }
        }

        /// <summary>
        /// Every cable channel reports the same canal type, whatever its mount or catalog entry.
        /// </summary>
        public override ScsCanalTypeEnum CanalType
        {
            get
            {
                return ScsCanalTypeEnum.WireEnvelop;
            }
        }

        /// <summary>
        /// Returns one section part per channel in index order, so a CanalCount of 0 or less gives
        /// an empty list.
        /// </summary>
        public override ReadOnlyCollection<SectionTraceViewPart> GetGeomParts(CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            List<SectionTraceViewPart> result = new List<SectionTraceViewPart> ();
            for (int i = 0; i < CanalCount; i++)
            {
                SectionTraceViewPart geomItem = GetGeomSectionAtIndex(i, parameters);
                result.Add(geomItem);
            }
            return result.AsReadOnly();
        }

        /// <summary>
        /// Builds the box section for one channel, offset from the others by its index and carrying
        /// that index as ThreadId, so GetModelObjects can later match the channel to its trace
        /// thread extensions.
        /// </summary>
        private SectionTraceViewPart GetGeomSectionAtIndex(int index, CanalGeomParams parameters)
        {
            // The mount orientation decides which catalog dimension becomes the section height and
            // which the width.
            bool isVerticalMountingType = IsVerticalMountingType(parameters);
            // With depth 60 and width 100, vertical mounting gives sh = 60 and sw = 100, and
            // horizontal mounting gives sh = 100 and sw = 60.
            double sh = isVerticalMountingType ? CanalGeomW : CanalGeomH;
            double sw = isVerticalMountingType ? CanalGeomH : CanalGeomW;

            // Copies stack along the surface for horizontal mounting and along the direct axis for
            // vertical mounting; the spacing passed is 1.1 times the stacking dimension, so sh =
            // 100 passes 110.
            double surfaceDispOfCanal = isVerticalMountingType ? 0 : GetCanalShift(index, CanalCount, sh * 1.1);
            double directDispOfCanal = isVerticalMountingType ? GetCanalShift(index, CanalCount, sw * 1.1) : 0;

            // The direct offset goes into the box only on vertical traces; on other traces it is
            // applied through the heights below. Db's layer wins when it is non-empty; otherwise
            // the trace's layer is used.
            SectionTraceViewPart viewPart = new SectionTraceViewPart(true, 0, 0, 0)
            {
                SectionItem = new BoxSectionItem(
                        sw,
                        sh,
                        surfaceDispOfCanal,
                        parameters.IsVertical ? directDispOfCanal : 0),
                ThreadId = index.ToString(),
                LayerName = string.IsNullOrEmpty(Db?.LayerName) ? ((AcadNode)parameters.Trace)?.LayerName : Db.LayerName,
                UseConnectorHeight = false,
                IsNeedExtend = true,
                Is3DExtend = true
            };

            // Heights are set only for drawing views, not for the model.
            if (!parameters.IsModel)
            {
                if (parameters.IsVertical)
                {
                    viewPart.StartHeight = parameters.StartHeight;
                    viewPart.EndHeight = parameters.EndHeight;
                }
                else
                {
                    // The offset is divided by the slope cosine before it is added to both
                    // heights, so an offset of 110 with a cosine of 0.5 adds 220; with horizontal
                    // mounting the offset is 0 and the heights stay unchanged.
                    var deltaHeight = directDispOfCanal / parameters.CosOfSlope;
                    viewPart.StartHeight = parameters.StartHeight + deltaHeight;
                    viewPart.EndHeight = parameters.EndHeight + deltaHeight;
                }
            }

            return viewPart;
        }

        /// <summary>
        /// A trace that is not an ScsTrace is treated as vertical mounting; an ScsTrace decides
        /// from its MountType.
        /// </summary>
        private static bool IsVerticalMountingType(CanalGeomParams parameters)
        {
            if (parameters.Trace is ScsTrace tb)
                return IsVerticalMountingType(tb.MountType);

            return true;
        }

        public override IReadOnlyList<IBuildingModelObject> GetModelObjects(CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            var res = new List<IBuildingModelObject>();
            for (int index = 0; index < CanalCount; index++)
            {
                SectionTraceViewPart sectionViewPart = GetGeomSectionAtIndex(index, parameters);
                // geomInfo stays null without a catalog channel, so the models built below then
                // carry no properties object.
                ScsCanalGeomInfoT<DbScsCabelCanal> geomInfo = null;
                if (Db?.CableCanal != null)
                {
                    geomInfo = CreateGeomInfo(sectionViewPart, Db.CableCanal, parameters);
                    geomInfo.SubId = index;
                    // SubId and the fill calculation use the same index as the section's ThreadId.
                    ApplyCalculatedFill(geomInfo, index);
                }


                if (parameters.IsVertical)
                {
                    // Vertical trace: one element model per channel, centred on the trace position
                    // and swapped in width and height when mounting is not vertical.
                    var viewCreator = new ElementModelDwgViewCreator();
                    var riserModel = new ElementModel(this, viewCreator)
                    {
                        Center = parameters.Position,
                        IsWhSwapped = !IsVerticalMountingType(parameters),
                        Layer = parameters.Layer
                    };

                    // The rotation is applied after construction, about the Z axis, by the trace's
                    // rotation angle.
                    riserModel.Rotate(parameters.RotationAngle, Point3d.AxeZ);

                    riserModel.ViewParts.Add(sectionViewPart);
                    riserModel.PropertiesObject = geomInfo;
                    res.Add(riserModel);
                }
                else
                {
                    // The section offsets computed earlier are zeroed here; on these traces the
                    // connector's placement comes from each thread extension's start and end
                    // points.
                    var profileItem = sectionViewPart.SectionItem;
                    Guard.ThrowIf.Variable.IsNull(profileItem, "sectionProfileItem");
                    profileItem.ShiftX = 0;

                    profileItem.ShiftY = 0;
                    // The parent must be an ScsTrace; any other parent throws here.
                    ScsTrace parentTrace = ParentObject as ScsTrace;
                    Guard.ThrowIf.Variable.IsNull(parentTrace, nameof(parentTrace));
                    // One connector per extension of this channel's thread; a thread with no
                    // extensions adds nothing for this channel.
                    foreach (var ext in parentTrace.GetThreadExtensions(sectionViewPart.ThreadId))
                    {
                        ConnectorModel connectorModel = new ConnectorModel(AcId, new ConnectorModelDwgViewCreator()) { Layer = parameters.Layer, IsWhSwapped = !IsVerticalMountingType(parameters) };
                        connectorModel.Points.Add(ext.StartPoint);
                        connectorModel.Points.Add(ext.EndPoint);
                        // All connectors of a channel share this one view part instance, so
                        // clearing IsNeedExtend affects each of them.
                        sectionViewPart.IsNeedExtend = false;
                        connectorModel.ViewParts.Add(sectionViewPart);
                        // The copied properties take the extension length divided by 1000, so an
                        // extension 2500 long gives 2.5.
                        connectorModel.PropertiesObject = geomInfo?.GetCopy((ext.EndPoint - ext.StartPoint).Length() / 1000);
                        res.Add(connectorModel);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Section dimension taken from the catalog depth, never below 10: a depth of 6, or no
        /// catalog channel, gives 10, while 60 stays 60.
        /// </summary>
        private double CanalGeomW
        {
            get
            {
                if (Db.CableCanal != null && Db.CableCanal.CabelDepth >= 10)
                {
                    return Db.CableCanal.CabelDepth;
                }
                return 10;
            }
        }

        /// <summary>
        /// Same rule for the catalog width: values below 10, or no catalog channel, give 10.
        /// </summary>
        private double CanalGeomH
        {
            get
            {
                if (Db.CableCanal != null && Db.CableCanal.CabelWidth >= 10)
                    return Db.CableCanal.CabelWidth;
                return 10;
            }
        }

        /// <summary>
        /// The rotation axis is looked up through the generic helper keyed by this type.
        /// </summary>
        public override double GetRotationAxe() =>
          this.GetRotationAxe<ScsCabelCanal>();
    }
}
