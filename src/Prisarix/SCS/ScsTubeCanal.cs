/*
 * Tube cable canal: an ScsCanal whose database reference is a DbTbMountSystem with an optional
 * tube definition. It lays out CanalCount parallel tubes, and GetGeomSectionAtIndex builds one
 * offset circular section per tube index. GetGeomParts returns those sections, while
 * GetModelObjects wraps them into building model objects. Vertical geometry yields one
 * ElementModel per tube at the given position, and horizontal geometry yields one ConnectorModel
 * per thread extension of the parent trace. When no tube is set, the name, sizes and radius fall
 * back to a not-set text, base formatting or a radius of 5.
 */
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.IfcTools.TypesConfiguration;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Settings;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.SCS
{
    [Serializable]
    [UgoType(2027, Text = WireCommonLocalizationDictionary.TubeCableMountCanal, Version = Version)]
    [IfcType(typeof(ScsTrace))]
    public sealed class ScsTubeCanal : ScsCanal
    {
        /// <summary>
        /// Type version reported through the UgoType attribute.
        /// </summary>
        public const int Version = 19;

        public ScsTubeCanal([NotNull] IAcadNet net, [NotNull] ISettingsService settingsService)
            : base(net, settingsService)
        {
        }

        /// <summary>
        /// Resolves the settings service from the platform instead of taking it as an argument.
        /// </summary>
        public ScsTubeCanal([NotNull] IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<ISettingsService>())
        {
        }

        [SpecField(Text = PlatformLocalizationDictionary.DataBase)]
        public DbTbMountSystem Db => DbRef as DbTbMountSystem;

        protected override IDbObject EmptyDbRef()
        {
            return DbTbMountSystem.EmptyObjRef;
        }

        [Property(Text = PlatformLocalizationDictionary.DataBase, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
        [PropertyOrder(110)]
        public override string DbCanalName
        {
            get
            {
                // With a tube set and more than one canal, the count is prefixed: CanalCount 3
                // gives "3x" followed by the tube's DbName. A single canal shows the DbName alone,
                // and no tube shows the localized element-not-set text.
                return Db.TubeCanal == null ? LocalizationManager.Localize(PlatformLocalizationDictionary.ElementNotSet) : (CanalCount > 1 ? CanalCount + "x" + Db.TubeCanal.DbName : Db.TubeCanal.DbName);
            }
        }

        /// <summary>
        /// Returns the tube's external diameter as text; without a database object or tube, the
        /// base formatting is used.
        /// </summary>
        public override string SizesFormattedString(string volumeName)
        {
            if (Db == null || Db.TubeCanal == null)
            {
                return base.SizesFormattedString(volumeName);
            }
            return DoubleParser.ToString(Db.TubeCanal.ExternalDiameter, null);
        }

        public override ScsCanalTypeEnum CanalType => ScsCanalTypeEnum.TubeCanal;

        /// <summary>
        /// Builds one section per tube, in index order from 0 to CanalCount - 1, so a CanalCount of
        /// 0 gives an empty collection.
        /// </summary>
        public override ReadOnlyCollection<SectionTraceViewPart> GetGeomParts([NotNull] CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            List<SectionTraceViewPart> sectionsParts = new List<SectionTraceViewPart>();
            for (var i = 0; i < CanalCount; ++i)
            {
                SectionTraceViewPart sectionPart = GetGeomSectionAtIndex(i, parameters);
                sectionsParts.Add(sectionPart);
            }
            return sectionsParts.AsReadOnly();
        }

        public override IReadOnlyList<IBuildingModelObject> GetModelObjects([NotNull] CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            List<IBuildingModelObject> modelObjects = new List<IBuildingModelObject>();
            for (var i = 0; i < CanalCount; ++i)
            {
                SectionTraceViewPart sectionPart = GetGeomSectionAtIndex(i, parameters);
                // Stays null when no tube is set, so the models below are built without a
                // properties object.
                ScsCanalGeomInfoT<DbScsTubeCanal> geomInfo = null;

                if (Db?.TubeCanal != null)
                {
                    geomInfo = CreateGeomInfo<DbScsTubeCanal>(sectionPart, Db.TubeCanal, parameters);
                    geomInfo.SubId = i;
                    // SubId ties the properties to this tube index before the calculated fill for
                    // that index is applied.
                    ApplyCalculatedFill(geomInfo, i);
                }
                if (parameters.IsVertical)
                {
                    // Vertical case: a single element model centred at the given position on the
                    // given layer, turned about the Z axis by the rotation angle.
                    ElementModel model = new ElementModel(this, new ElementModelDwgViewCreator())
                    {
                        Center = parameters.Position,
                        Layer = parameters.Layer
                    };
                    model.Rotate(parameters.RotationAngle, Point3d.AxeZ);
                    model.ViewParts.Add(sectionPart);
                    model.PropertiesObject = geomInfo;
                    modelObjects.Add(model);
                }
                else
                {
                    SectionItem sectionProfileItem = sectionPart.SectionItem;
                    Guard.ThrowIf.Variable.IsNull(sectionProfileItem, nameof(sectionProfileItem));
                    // Clears the offsets GetGeomSectionAtIndex put on the circle before the
                    // section is used along the connector segments.
                    sectionProfileItem.ShiftX = 0;
                    sectionProfileItem.ShiftY = 0;
                    // Horizontal models need the parent ScsTrace, and the guard throws when it is
                    // missing.
                    ScsTrace parentTrace = this.ParentObject as ScsTrace;
                    Guard.ThrowIf.Variable.IsNull(parentTrace, nameof(parentTrace));
                    // Creates one connector per extension segment of the thread whose id is this
                    // tube's index.
                    foreach (var seg in parentTrace.GetThreadExtensions(sectionPart.ThreadId))
                    {
                        ConnectorModel model = new ConnectorModel(AcId, new ConnectorModelDwgViewCreator())
                        {
                            Layer = parameters.Layer
                        };
                        model.Points.Add(seg.StartPoint);
                        model.Points.Add(seg.EndPoint);
                        // The same section part object is shared by every connector model of this
                        // tube, with extension switched off for it.
                        sectionPart.IsNeedExtend = false;
                        model.ViewParts.Add(sectionPart);
                        // The copy receives the segment length divided by 1000, so a segment 2500
                        // long passes 2.5. The properties object stays null when geomInfo is null.
                        model.PropertiesObject = geomInfo?.GetCopy((seg.EndPoint - seg.StartPoint).Length() / 1000);
                        modelObjects.Add(model);
                    }
                }
            }

            return modelObjects;
        }

        private SectionTraceViewPart GetGeomSectionAtIndex(int index, [NotNull] CanalGeomParams parameters)
        {
            // Holds half the tube's ExternalDiameter, or 5 when no database object or tube is set;
            // for an ExternalDiameter of 20 it is 10.
            double outerDiameter = Db?.TubeCanal?.ExternalDiameter / 2 ?? 5;
            ScsTrace parentTrace = parameters.Trace as ScsTrace;
            // The trace counts as vertical when it is not an ScsTrace or when its mount type is
            // vertical. In that case tubes are spread along the vertical shift instead of the
            // horizontal one.
            bool isVertical = parentTrace == null || ScsCanal.IsVerticalMountingType(parentTrace.MountType);

            // The spacing argument is 2.2 times that half-diameter, so an ExternalDiameter of 20
            // passes 22. Only one of horizShift and vertShift receives the shift; the other stays
            // 0.
            double shift = ScsCanal.GetCanalShift(index, CanalCount, 2.2 * outerDiameter);
            double horizShift = isVertical ? 0 : shift;
            double vertShift = isVertical ? shift : 0;

            // The circle uses the vertical shift only for vertical geometry. ThreadId is the index
            // as text, which GetModelObjects uses to find the matching thread extensions. The
            // layer comes from the database object unless its name is empty, and otherwise from
            // the trace.
            SectionTraceViewPart sectionPart = new SectionTraceViewPart(true, 0, 0, 0)
            {
                SectionItem = new CircleSectionItem(outerDiameter,
                                                    horizShift,
                                                    parameters.IsVertical ? vertShift : 0),
                ThreadId = index.ToString(),
                LayerName = string.IsNullOrEmpty(Db?.LayerName) ? parameters.Trace?.LayerName : Db.LayerName,
                UseConnectorHeight = false,
                IsNeedExtend = true,
                IsBuildVertSegments = false,
                Is3DExtend = true,
            };

            // Heights are set only outside model mode. Vertical geometry takes them as given;
            // otherwise the vertical shift is divided by the slope cosine and added to both ends,
            // so a vertShift of 22 with a CosOfSlope of 0.5 raises both heights by 44.
            if (!parameters.IsModel)
            {
                if (parameters.IsVertical)
                {
                    sectionPart.StartHeight = parameters.StartHeight;
                    sectionPart.EndHeight = parameters.EndHeight;
                }
                else
                {
                    double vertShiftMm = vertShift / parameters.CosOfSlope;
                    sectionPart.StartHeight = parameters.StartHeight + vertShiftMm;
                    sectionPart.EndHeight = parameters.EndHeight + vertShiftMm;
                }
            }

            return sectionPart;
        }
    }
}
