/*
 * Represents a cable tray trace object whose database profile is a gutter mount system made of
 * plains (levels), each holding gutters. It supplies specification names and sizes, and picks the
 * gutter or plain by matching labels against a volume name. GetGeomPartsInfo is shared by
 * GetGeomParts and GetModelObjects and builds one section view part per gutter that has data. It
 * calls AutoSelect on every plain while doing so. GetModelObjects turns those parts into element
 * models for vertical runs, or into one connector model per thread extension segment of the parent
 * trace otherwise.
 */
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Settings;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS
{
    /// <summary>
    /// Класс геометрического объекта "Лоток кабельный".
    /// </summary>
    [Serializable]
    [Acad.UgoType(2021, Text = WireCommonLocalizationDictionary.TrayCanalTitle, Version = Version)]
    [IfcType(typeof(ScsTrace))]
    public sealed class ScsGutterCanal : ScsCanal
    {
        /// <summary>
        /// Номер текущей версии объекта.
        /// </summary>
        public const int Version = 20;

        /// <summary>
        /// Конструктор.
        /// </summary>        
        public ScsGutterCanal(IAcadNet net, ISettingsService settingsService) : 
            base(net, settingsService)
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>        
        public ScsGutterCanal(IAcadNet net) :
            this(net, CwPlatform.ResolveNotNull<ISettingsService>())
        {
        }

        /// <summary>
        /// DB-данные, относящиеся к конкретному профилю данного объекта.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.CnvDbDataTitle)]
        public DbGcMountSystem Db => DbRef as DbGcMountSystem;

        /// <summary>
        /// Returned when the object has no real database record, so DbRef always has a
        /// gutter-system type to map to.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbGcMountSystem.EmptyObjRef;
        }

        /// <summary>
        /// Получить строку с полным именем объекта канала: Марка + Тип + Геометрические параметры.
        /// </summary>
        [PropertyOrder(110)]
        [Property(Text = PlatformLocalizationDictionary.CnvDbDataTitle, Category = PlatformLocalizationDictionary.CategoryCalc, ReadOnly = true)]
        public override string DbCanalName
        {
            get
            {
                // Joins every gutter's name with line breaks and uses "-" for a slot with no
                // gutter, e.g. two gutters where the second is empty give "A\n-".
                var result = string.Empty;
                if (Db == null)
                    return result;

                foreach (var gutter in Db.Gutters)
                {
                    var gutterName = "-";
                    if (gutter.Gutter != null)
                        gutterName = gutter.Gutter.DbName;

                    if (!string.IsNullOrEmpty(result))
                        result += "\n";
                    result += gutterName;
                }

                return result;
            }
        }

        /// <summary>
        /// Сформировать строку наименования канала для спецификации по параметрам.
        /// </summary>
        /// <param name="volumeName">Имя пространства для объекта.</param>
        /// <returns>Сформированная строка с префиксом и суффиксом для наименования.</returns>
        public override string CanalNameFormattedString(string volumeName)
        {
            // Falls back to the combined name when there is no profile or gutter, or when several
            // gutters exist and no volume name can choose one.
            if (Db == null || !Db.Gutters.Any() || (string.IsNullOrEmpty(volumeName) && Db.Gutters.Count > 1))
            {
                return DbCanalName;
            }

            var canal = FindCanalByVolumeName(volumeName);
            if (canal?.Gutter == null)
            {
                // When no gutter label matches, a plain whose label occurs in the volume name
                // supplies its shelf name; a null volume name matches no plain.
                var plain = Db.Plains.FirstOrDefault(plain => volumeName?.Contains(plain.Label) == true);
                if (plain?.DbShelf != null)
                {
                    return plain.DbShelf.DbName;
                }

                return DbCanalName;
            }

            return canal.Gutter.DbName;
        }

        /// <summary>
        /// Сформировать строку размера канала для спецификации по параметрам.
        /// </summary>
        /// <param name="volumeName">Имя пространства для объекта.</param>
        /// <returns>Сформированная строка с префиксом и суффиксом для размера.</returns>
        public override string SizesFormattedString(string volumeName)
        {
            // Uses the same fallback rules as CanalNameFormattedString, but returns the base class
            // size string.
            if (Db == null || !Db.Gutters.Any() || (string.IsNullOrEmpty(volumeName) && Db.Gutters.Count > 1))
            {
                return base.SizesFormattedString(volumeName);
            }

            var canal = FindCanalByVolumeName(volumeName);
            if (canal?.Gutter == null)
            {
                var plain = Db.Plains.FirstOrDefault(plain => volumeName?.Contains(plain.Label) == true);

                if (plain?.DbShelf != null)
                {
                    // A matched plain with a shelf reports its selected width rather than a height
                    // by depth pair.
                    return Prisarix.Extensions.DoubleParser.ToString(plain.WidthSelection);
                }

                return base.SizesFormattedString(volumeName);
            }

            // The size is height then depth in invariant format, e.g. 100 and 200 give "100x200".
            return $"{canal.Gutter.GutterHeight.ToInvariantString()}x{canal.Gutter.GutterDepth.ToInvariantString()}";
        }

        /// <summary>
        /// The first gutter in list order whose label is a substring of the volume name wins, and
        /// null comes back when none matches. An empty name returns the first gutter, which the
        /// callers reach only when there is a single gutter.
        /// </summary>
        private DbGcSystemGutter FindCanalByVolumeName(string? volumeName)
        {
            if (!string.IsNullOrEmpty(volumeName))
            {
                return Db.Gutters.FirstOrDefault(gut => volumeName.Contains(gut.Label));
            }

            return Db.Gutters.FirstOrDefault();
        }

        /// <summary>
        /// Тип данных для моделируемого объекта в WT (для преобразования в карту)
        /// </summary>
        public Type DbIdPrpType => EmptyDbRef().GetType();

        /// <summary>
        /// Тип канала (лоток, канал, специальное сооружение)
        /// </summary>
        public override ScsCanalTypeEnum CanalType => ScsCanalTypeEnum.TrayCanal;

        /// <summary>
        /// Получить 3D проекцию объекта.
        /// </summary>
        /// <param name="parameters">Геометрические параметры канала.</param>
        /// <returns>Контейнер с двумерными объектами.</returns>
        public override ReadOnlyCollection<SectionTraceViewPart> GetGeomParts(CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            // Only the view parts are exposed here; GetModelObjects uses the full info records.
            return GetGeomPartsInfo(parameters).Select(pi => pi.SectionTraceViewPart).ToList().AsReadOnly();
        }

        private IReadOnlyList<ScsCanalGeomInfoT<DbScsGutterCanal>> GetGeomPartsInfo(CanalGeomParams parameters)
        {
            var result = new List<ScsCanalGeomInfoT<DbScsGutterCanal>>();
            // A profile without plains produces no geometry.
            if (Db.Plains.Count == 0)
            {
                return result.AsReadOnly();
            }

            // maxHeight holds the lowest LevelHeight among the plains; vertical runs measure every
            // level from it, horizontal runs from zero.
            var maxHeight = Db.Plains.Min((curPlain) => curPlain.LevelHeight);
            var baseLevel = parameters.IsVertical ? maxHeight : 0;

            foreach (var plain in Db.Plains)
            {
                // AutoSelect runs on each plain before its gutters are read, so building geometry
                // can change the plain's state.
                plain.AutoSelect();
                foreach (var gutter in plain.Gutters)
                {
                    if (gutter.Gutter != null)
                    {
                        // For vertical runs the half gutter height is added to the base passed to
                        // CalculateGeomPartOffsets, so the lowest plain ends up with zero vertical
                        // shift.
                        var currentPlainHeight = parameters.IsVertical ? gutter.Gutter.GutterHeight / 2 : 0;
                        CalculateGeomPartOffsets(plain, gutter, parameters.Orientation, baseLevel + currentPlainHeight, out var verticalShift, out var horizontalShift);
                        // ThreadId concatenates the knot level number with the plain's string
                        // Number when a knot level exists; GetModelObjects later uses it to look
                        // up the parent trace's extension segments.
                        var trayView = new SectionTraceViewPart(true, 0, 0, 0)
                        {
                            ThreadId = plain.KnotLevel != null ? plain.KnotLevel.Number + plain.Number : plain.Number
                        };

                        // The vertical shift moves the drawn box only in vertical runs; horizontal
                        // runs apply it through start and end heights instead.
                        trayView.SectionItem = GenerateGutterView(gutter.Gutter, horizontalShift, parameters.IsVertical ? verticalShift : 0);
                        // The profile's layer takes precedence; an empty one falls back to the
                        // trace's layer.
                        trayView.LayerName = string.IsNullOrEmpty(Db?.LayerName) ? parameters.Trace?.LayerName : Db.LayerName;
                        trayView.UseConnectorHeight = false;
                        trayView.IsNeedExtend = true;
                        trayView.Is3DExtend = true;

                        if (parameters.IsVertical)
                        {
                            // Vertical curve points are placed at the plain's level plus half the
                            // gutter height.
                            trayView.CurvePoints.AddRange(parameters.GetVerticalCurvePoints(plain.LevelHeight + currentPlainHeight));
                        }
                        else if (!parameters.IsModel)
                        {
                            // The shift is divided by the cosine of the slope so that it keeps its
                            // size across the sloped run, e.g. 100 at a cosine of 0.5 adds 200 to
                            // both heights; model geometry leaves the heights unchanged.
                            var shift = verticalShift / parameters.CosOfSlope;
                            trayView.StartHeight = parameters.StartHeight + shift;
                            trayView.EndHeight = parameters.EndHeight + shift;
                        }

                        var info = this.CreateGeomInfo(trayView, gutter.Gutter, parameters);
                        result.Add(info);
                    }
                }
            }

            return result;
        }

        private void CalculateGeomPartOffsets(DbGcSystemPlain plain, DbGcSystemGutter gutter, Orientation orientation, double baseLevel, out double verticalShift, out double horizontalShift)
        {
            horizontalShift = 0;
            // The shift is the gutter centre height above baseLevel. Horizontally (base 0), a
            // level of 300 with a gutter height of 100 gives 350. Vertically, with levels 0 and
            // 300 and a gutter height of 100, the base is 50, so the upper plain gets 300 and the
            // lower one 0.
            verticalShift = plain.LevelHeight + (gutter.Gutter.GutterHeight / 2) - baseLevel;

            var stand = Db.Stand;
            if (stand != null)
            {
                // Only the Left stand type moves gutters sideways; any other stand type, or no
                // stand, keeps the horizontal shift at 0.
                switch (stand.KnotType)
                {
                    case ScsGcStandType.Left:
                        // Plain "2" goes to the positive side for a Right orientation and other
                        // plains for a Left orientation, offset by half the depth plus 10, e.g. a
                        // depth of 200 gives ±110.
                        horizontalShift = ((plain.Number == "2" && orientation == Orientation.Right) || (plain.Number != "2" && orientation == Orientation.Left))
                            ? gutter.Gutter.GutterDepth / 2 + 10
                            : -gutter.Gutter.GutterDepth / 2 - 10;
                        break;
                }
            }
        }

        private BoxSectionItem GenerateGutterView(DbScsGutterCanal gutter, double shiftX, double shiftY)
        {
            // The box is built from height and depth after clamping, plus the offsets computed for
            // the plain and stand.
            return new BoxSectionItem(FixGeomSize(gutter.GutterHeight), FixGeomSize(gutter.GutterDepth), shiftX, shiftY);
        }

        private double FixGeomSize(double size)
        {
            // Drawn sizes are clamped to a minimum of 10, e.g. 5 becomes 10, while the
            // specification size strings still use the raw values.
            return size < 10 ? 10 : size;
        }

        public override double GetRotationAxe()
        {
            return this.GetRotationAxe<ScsGutterCanal>();
        }

        public override IReadOnlyList<IBuildingModelObject> GetModelObjects(CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            var result = new List<IBuildingModelObject>();
            var parts = GetGeomPartsInfo(parameters);
            for (int partIndex = 0; partIndex < parts.Count; partIndex++)
            {
                var part = parts[partIndex];
                // SubId is the part's position in the list, which tells apart parts of the same
                // canal.
                part.SubId = partIndex;
                var view = part.SectionTraceViewPart;
                if (parameters.IsVertical)
                {
                    // A vertical run gets one element model per part, centred at the given
                    // position and rotated about Z by the run's angle.
                    var model = new ElementModel(this, new ElementModelDwgViewCreator())
                    {
                        Center = parameters.Position,
                        Layer = parameters.Layer,
                    };

                    model.Rotate(parameters.RotationAngle, Point3d.AxeZ);
                    model.ViewParts.Add(view);
                    model.PropertiesObject = part;
                    result.Add(model);
                }
                else
                {
                    var sectionProfileItem = view.SectionItem;
                    Guard.ThrowIf.Variable.IsNull(sectionProfileItem, nameof(sectionProfileItem));
                    // The shifts are cleared on the section item shared by this view before it is
                    // attached to connector models.
                    sectionProfileItem.ShiftX = 0;
                    sectionProfileItem.ShiftY = 0;
                    // Horizontal parts require the parent to be an ScsTrace; otherwise the guard
                    // throws.
                    var parentTrace = ParentObject as ScsTrace;
                    Guard.ThrowIf.Variable.IsNull(parentTrace, nameof(parentTrace));
                    var segments = parentTrace.GetThreadExtensions(view.ThreadId);
                    foreach (var extensionSegment in segments)
                    {
                        var model = new ConnectorModel(AcId, new ConnectorModelDwgViewCreator())
                        {
                            Layer = parameters.Layer,
                        };

                        model.Points.Add(extensionSegment.StartPoint);
                        model.Points.Add(extensionSegment.EndPoint);
                        // The same view instance is added to every connector model built for this
                        // part.
                        view.IsNeedExtend = false;
                        model.ViewParts.Add(view);
                        // Each connector gets its own copy of the part info, carrying the segment
                        // length divided by 1000, e.g. a segment 2500 long gives 2.5.
                        model.PropertiesObject = part.GetCopy((extensionSegment.EndPoint - extensionSegment.StartPoint).Length() / 1000);
                        result.Add(model);
                    }
                }

            }

            return result;
        }
    }
}
