/*
 * Attaches electrical-room data to a RoomContour: environment categories, temperature, a
 * normalized illuminance value, and lighting calculation data kept in a ScsLumRoomData that always
 * points back to this extension. The room category is not stored here; it is read from and written
 * to the CaeRoomExtension on the same contour. A nested menu provider adds property-grid buttons.
 * These fill the room from a prototype record, run a lighting calculation, or copy lighting
 * parameters, and the last two go through the static KiCalcLightService. Lighting parameters are
 * copied between rooms by reflection over attribute-marked properties, and the tooltip and tree
 * icon are built from the current values and calculation flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Module;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.Environment;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Enums;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.RoomPrototype;
using Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.EnumUtils;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using ElsImages = Prisarix.ObjectLib.ESN.Db.Images;
using WireCommonImages = Prisarix.ObjectLib.WireCommon.Db.Images;

namespace Prisarix.ObjectLib.ESN.ElContours
{
    /// <summary>
    /// Registered as an extension of RoomContour for the Electrica application type, with its
    /// property-grid buttons supplied by ElRoomExtensionMenu; the UgoType entry takes its version
    /// from the Version constant below.
    /// </summary>
    [NoteTable(Text = ElsLocalizationDictionary.ElsRoomExtension)]
    [UgoType(3109, Version = ElRoomExtension.Version, Text = ElsLocalizationDictionary.ElsRoomExtension)]
    [OldNoteType("ScsRoomContour")]
    [ObjectExtension(typeof(RoomContour), ApplicationTypeEnum.Electrica)]
    [PropertyGridMenuProvider(typeof(ElRoomExtensionMenu))]
    public sealed class ElRoomExtension : AcadData, ILpmArea, IElRoomExtension, IEnvExplCategory
    {
        /// <summary>
        /// Passed to the UgoType attribute on this class as its version number.
        /// </summary>
        public const int Version = 7;

        /// <summary>
        /// Builds the property-grid toolbar for selected rooms and handles its buttons; the
        /// handlers are static and get their targets only from the event arguments.
        /// </summary>
        private sealed class ElRoomExtensionMenu : IPropertyGridMenuProvider
        {
            /// <summary>
            /// Used only to decide whether the calculation button is enabled for a single selected
            /// room.
            /// </summary>
            private readonly IRoomNumeratorService _roomNumeratorService;

            public ElRoomExtensionMenu(IRoomNumeratorService roomNumeratorService)
            {
                _roomNumeratorService = roomNumeratorService;
            }

            /// <summary>
            /// The prototype button is always added; the calculation and copy buttons are added
            /// only for a single selection, so a list of three objects yields one button and a list
            /// of one yields three.
            /// </summary>
            public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
            {
                var result = new List<PropertyGridButtonCommandItem>();

                var button = new PropertyGridButtonCommandItem
                {
                    AutomationId = "_setPrototypeOfRoom",
                    Image = WireCommonImages.RoomPrototype,
                    Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PmReplaceFromType),
                    ToolTip = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PmReplaceFromType)
                };
                button.Click += ReplaceBtnClick;
                result.Add(button);

                if (objs.Count == 1)
                {
                    // With exactly one object the element is cast directly, so a single selection
                    // here must be an ElRoomExtension.
                    var room = (ElRoomExtension)objs[0];
                    var calcKiItem = new PropertyGridButtonCommandItem
                    {
                        AutomationId = "_calcKiMethod",
                        IsEnabled = _roomNumeratorService.IsContourBelongsToCurPaper(room.Contour), // Пусть только комната на текущей активной сс обрабатывается
                        Image = ElsImages.LumRoomDataKiCalc,
                        Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PmCalcLightKiMethod),
                        ToolTip = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PmCalcLightKiMethod)
                    };
                    calcKiItem.Click += CalcKiBtnClick;
                    result.Add(calcKiItem);

                    var item = new PropertyGridButtonCommandItem
                    {
                        AutomationId = "_copyLightingParamsButton",
                        Image = ElsImages.LightingToPmbCopy,
                        Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PmCopyLightingData),
                        ToolTip = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PmCopyLightingDataTooltip)
                    };
                    item.Click += CopyLightingParamsBtnClick;
                    result.Add(item);
                }

                return result;
            }

            /// <summary>
            /// Takes the source contour id from a selected RoomContour or ScsLumRoomData, closes
            /// the hosting window, and only then asks KiCalcLightService to copy from that contour;
            /// without the service or an open project nothing happens.
            /// </summary>
            private static void CopyLightingParamsBtnClick(object sender, PropertyGridButtonEventArg eventArgs)
            {
                if (KiCalcLightService == null)
                {
                    return;
                }
                if (CwPlatform.ResolveNotNull<ICaeApplication>().CurProject == null)
                {
                    return;
                }
                // Keeps this starting value when neither a contour nor lighting data supplies an
                // id, and the IsNull check at the end then decides whether the service is called.
                var contourAcId = new GlobalId();
                var roomContour = eventArgs.GetFirst<RoomContour>();
                if (roomContour != null)
                {
                    var lpm = roomContour.GetExtension<ElRoomExtension>();
                    // A contour whose lighting data has a negative LightingDbId ends the handler
                    // at once, even if ScsLumRoomData objects are also in the selection.
                    if (lpm == null || (lpm.LumRoomData.LightingDbId < 0))
                    {
                        return;
                    }
                    contourAcId = roomContour.AcId;
                }

                var areaCalcData = eventArgs.GetFirst<ScsLumRoomData>();
                // When both kinds of object are present, the lighting data's contour id replaces
                // the one taken from the RoomContour.
                if (areaCalcData != null && areaCalcData.LightingDbId >= 0)
                {
                    contourAcId = areaCalcData.LpmData.ContourAcId;
                }

                var propertyGrid = eventArgs.PropertyGrid as PropertyGridView;
                if (propertyGrid == null)
                {
                    return;
                }

                // The copy runs only after the grid's window has been closed; a parent that is
                // neither a WinForms Form nor a WPF Window cancels the copy.
                if (!CloseParentWindow(propertyGrid))
                {
                    return;
                }

                if (!contourAcId.IsNull)
                {
                    KiCalcLightService.CopyLightingParams(new[] { contourAcId });
                }
            }

            /// <summary>
            /// Tries a WinForms Form first and then a WPF Window, and returns true only if one of
            /// them was closed.
            /// </summary>
            private static bool CloseParentWindow(IPropertyGridControl propertyGrid)
            {
                var windowForms = propertyGrid.ParentForm as Form;
                if (windowForms != null)
                {
                    windowForms.Close();
                    return true;
                }
                var windowsBasic = propertyGrid.ParentForm as Window;
                if (windowsBasic != null)
                {
                    windowsBasic.Close();
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Runs the lighting calculation through KiCalcLightService for the first selected
            /// contour, and needs both the service and an open project.
            /// </summary>
            private static void CalcKiBtnClick(object sender, PropertyGridButtonEventArg eventArgs)
            {
                if (KiCalcLightService == null)
                {
                    return;
                }
                if (CwPlatform.ResolveNotNull<ICaeApplication>().CurProject == null)
                {
                    return;
                }
                var contour = GetRealContour(eventArgs);
                if (contour != null)
                {
                    // After the calculation the contour raises a change for TreeImages, so the
                    // icon built from the calculation-complete flags is read again.
                    KiCalcLightService.CalcLight(contour);

                    ((IAcadObject)contour).NotifyPropertyChanged(nameof(TreeImages));
                }
            }

            /// <summary>
            /// A selected RoomContour takes precedence; otherwise the contour is reached through
            /// the first ScsLumRoomData's LpmData, and null is returned if neither exists.
            /// </summary>
            private static IAcadContour GetRealContour(PropertyGridButtonEventArg eventArgs)
            {
                var contour = eventArgs.GetFirst<RoomContour>();
                if (contour != null)
                {
                    return contour;
                }

                var areaCalcData = eventArgs.GetFirst<ScsLumRoomData>();
                if ((areaCalcData != null) && (areaCalcData.LpmData != null))
                {
                    return areaCalcData.LpmData.Contour;
                }
                return null;
            }

            /// <summary>
            /// Asks the prototype service for a record; cancelling the choice (null) leaves every
            /// selected object unchanged.
            /// </summary>
            private static void ReplaceBtnClick(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
            {
                var caeSrv = CwPlatform.ResolveNotNull<IElRoomPrototypeSrv>();
                var prototype = caeSrv.SelectPrototype();
                if (prototype == null)
                {
                    return;
                }

                // Each selected object is resolved to its ElRoomExtension, either through lighting
                // data or through the contour's extension; other objects are skipped.
                foreach (var o in propertyGridButtonEventArg.Objects)
                {
                    ElRoomExtension obj = null;
                    if (o is ScsLumRoomData data)
                    {
                        obj = data.LpmData as ElRoomExtension;
                    }
                    else if (o is RoomContour contour)
                    {
                        obj = contour.GetExtension<ElRoomExtension>();
                    }
                    if (obj != null)
                    {
                        // Values are written first and then persisted with SaveMe for each object
                        // on its own.
                        obj.SetFromRecord(prototype);
                        obj.SaveMe();
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to Not_explosion, which the tooltip and EnvExplosionMixtureCategoryAndGroup
        /// treat as having no mixture data.
        /// </summary>
        [PropertyOrder(202)]
        [UgoProperty]
        [LightingCopy]
        [Property(Text = WireCommonLocalizationDictionary.EnvExplCategory, Category = WireCommonLocalizationDictionary.EnvCategory)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplCategory)]
        [EnableDocEnumDisplayName]
        public EnvExplCategoryEnum EnvExplCategory { get; set; } = EnvExplCategoryEnum.Not_explosion;

        /// <summary>
        /// Defaults to NotNormalized, which EnvRoomAndEnvFireCategory treats as leaving out the
        /// fire category.
        /// </summary>
        [PropertyOrder(203)]
        [UgoProperty]
        [LightingCopy]
        [Property(Text = WireCommonLocalizationDictionary.EnvFireCategory, Category = WireCommonLocalizationDictionary.EnvCategory)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvFireCategory)]
        [EnableDocEnumDisplayName]
        public EnvFireCategoryEnum EnvFireCategory { get; set; } = EnvFireCategoryEnum.NotNormalized;

        /// <summary>
        /// Room temperature with a default of 20; it is shown in the tooltip and set from prototype
        /// records.
        /// </summary>
        [PropertyOrder(207)]
        [UgoProperty]
        [LightingCopy]
        [Property(Text = WireCommonLocalizationDictionary.EnvTemperature, Category = WireCommonLocalizationDictionary.EnvCategory)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvTemperature)]
        public double EnvTemperature { get; set; } = 20;

        /// <summary>
        /// Normalized illuminance with a default of 100; it is also exposed read-only as EnvLum and
        /// shown last in the tooltip.
        /// </summary>
        [PropertyOrder(302)]
        [UgoProperty]
        [RoomExplField(Text = ElsLocalizationDictionary.EnvLumLl)]
        [TypeConverter(typeof(LumScalesProvider))]
        public double EnvLumLl { get; set; } = 100;

        /// <summary>
        /// Obsolete and kept with its default value; none of the code here reads it.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public EnvLightingTypeEnum EnvLightingType { get; set; } = EnvLightingTypeEnum.LowerCir;

        public ElRoomExtension(IAcadNet net) : base(net) { }

        /// <summary>
        /// Fills EnvironmentLightLookCategory from the obsolete enum's string value only when the
        /// string is null, empty or whitespace; the check runs after base.Load, so it sees whatever
        /// state base loading leaves.
        /// </summary>
        public override void Load()
        {
            base.Load();

            if (string.IsNullOrWhiteSpace(EnvironmentLightLookCategory))
            {
                EnvironmentLightLookCategory = EnumManager.GetStringValue(EnvLightLookCategory);
            }
        }

        /// <summary>
        /// A static service shared by all instances; while it is null, the calculation and copy
        /// buttons return without doing anything.
        /// </summary>
        public static ILightCalcService KiCalcLightService { get; set; }

        public static ILightCalcService PmCalcLightService { get; set; }

        /// <summary>
        /// Null when the parent object is not a RoomContour; ContourAcId, the tooltip and the
        /// height and description members dereference it without a check.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.RoomExtensionRoomContour)]
        public RoomContour Contour => ParentObject as RoomContour;

        [NoteField(Text = CaeProjectLocalizationDictionary.RoomExtensionRoomContour)]
        AcadContour ILpmAreaCore.Contour => ParentObject as AcadContour;

        /// <summary>
        /// Needs a RoomContour parent, because Contour is dereferenced directly.
        /// </summary>
        public GlobalId ContourAcId => Contour.AcId;

        public string GetTooltip() { return GetTooltipString(); }

        /// <summary>
        /// Builds one line per environment value and a final illuminance line with no line break,
        /// so the optional calculated-lux line adds its own break before it.
        /// </summary>
        protected override string GetTooltipString()
        {
            var result = new StringBuilder();

            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvRoomHeightMm),
                Contour.RoomHeightMm).AppendLine();
            // Explosive rooms show the category together with the mixture category and group,
            // while non-explosive rooms show only the category.
            if (EnvExplCategory != EnvExplCategoryEnum.Not_explosion)
            {
                result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipExpl),
                    EnumManager.GetStringValue(EnvExplCategory.GetType(), EnvExplCategory),
                    EnumManager.GetStringValue(EnvExplosionMixtureCategory.GetType(), EnvExplosionMixtureCategory),
                    EnumManager.GetStringValue(EnvExplosionMixtureGroup.GetType(), EnvExplosionMixtureGroup)).AppendLine();
            }
            else
            {
                result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipNotExplT),
                    EnumManager.GetStringValue(EnvExplCategory.GetType(), EnvExplCategory)).AppendLine();
            }
            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipFign),
                EnumManager.GetStringValue(EnvFireCategory.GetType(), EnvFireCategory)).AppendLine();
            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipSurround),
                EnumManager.GetStringValue(EnvSurrounding.GetType(), EnvSurrounding)).AppendLine();
            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.EnvTooltipDescrTemperature),
                EnvTemperature).AppendLine();
            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.EnvironmentLightLookCategory),
                EnvironmentLightLookCategory).AppendLine();
            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipSh),
                WorkSurfaceHeightMm).AppendLine();
            result.AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipLl),
                EnvLumLl);

            // The calculated illuminance line appears only when CalcLux is positive, so a room
            // with zero lux gets no such line.
            if (LumRoomData.CalcLux > 0)
            {
                result.AppendLine().AppendFormat(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EnvWindowsTooltipEsr),
                                                 LumRoomData.CalcLux);
            }
            return result.ToString();
        }

        [UgoProperty]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvLightingData)]
        [PropertyTabs(TabName = WireCommonLocalizationDictionary.EnvLightingGroup)]
        public ScsLumRoomData LumRoomData
        {
            // The back reference is set on every read, so lighting data assigned through the
            // setter also points to this extension before anyone uses it; the menu handlers depend
            // on LpmData to find the room.
            get
            {
                _lumRoomData.LpmData = this;
                return _lumRoomData;
            }
            set { _lumRoomData = value; }
        }

        /// <summary>
        /// Starts as an empty data object, so the getter never returns null unless null is assigned
        /// through the setter.
        /// </summary>
        private ScsLumRoomData _lumRoomData = new ScsLumRoomData();

        /// <summary>
        /// Copies the lighting data first and then this extension's own marked properties, and
        /// saves only the destination.
        /// </summary>
        public void CopyLightingParamsToRoom(ElRoomExtension destination)
        {
            CopyLightingParamsToObject(LumRoomData, destination.LumRoomData);
            CopyLightingParamsToObject(this, destination);
            destination.Save();
        }

        /// <summary>
        /// Selects public instance properties that can be written and carry LightingCopy (not
        /// searched in base types) or AcadCopy (searched in base types).
        /// </summary>
        private IEnumerable<PropertyInfo> GetLightingParamsByType(Type type)
        {
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(pr => (pr.IsDefined(typeof(LightingCopyAttribute), false) || pr.IsDefined(typeof(AcadCopyAttribute), true))
                             && pr.CanWrite);
        }

        /// <summary>
        /// Maps each property marked LightingCopySetValue to the fixed value its attribute gives,
        /// which is written instead of copying the source value.
        /// </summary>
        private Dictionary<PropertyInfo, object> GetLightingDefValParamsByType(Type type)
        {
            var propertyDict = new Dictionary<PropertyInfo, object>();
            foreach (var propertyInfo in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (propertyInfo.GetCustomAttributes(typeof(LightingCopySetValueAttribute), true).FirstOrDefault() is LightingCopySetValueAttribute lightingCopyAttr)
                {
                    propertyDict[propertyInfo] = lightingCopyAttr.DefValue;
                }
            }
            return propertyDict;
        }

        /// <summary>
        /// Reflection uses the declared type T and not the runtime type; fixed values are written
        /// after the copied ones, so a property with both markings ends up with the fixed value.
        /// </summary>
        private void CopyLightingParamsToObject<T>(T objectToCopy, T destinationObject) where T : class
        {
            foreach (var property in GetLightingParamsByType(typeof(T)))
            {
                property.SetValue(destinationObject, property.GetValue(objectToCopy));
            }

            foreach (var staticParam in GetLightingDefValParamsByType(typeof(T)))
            {
                staticParam.Key.SetValue(destinationObject, staticParam.Value);
            }
        }

        /// <summary>
        /// The value belongs to the contour's CaeRoomExtension; without one, reads return Normal
        /// and writes are ignored.
        /// </summary>
        [PropertyOrder(200)]
        [UgoProperty]
        [Property(Text = CaeProjectLocalizationDictionary.EnvRoomCategory, Category = WireCommonLocalizationDictionary.EnvCategory, Visible = false)]
        [LightingCopy]
        [EnableDocEnumDisplayName]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.EnvRoomCategory)]
        public EnvRoomCategoryEnum EnvRoomCategory
        {
            get { return CaeRoomExtension != null ? CaeRoomExtension.EnvRoomCategory : EnvRoomCategoryEnum.Normal; }
            set
            {
                if (CaeRoomExtension != null)
                {
                    CaeRoomExtension.EnvRoomCategory = value;
                }
            }
        }

        /// <summary>
        /// Normal with NotNormalized gives "-"; only one non-default value gives that value's
        /// string; when both are set, the room category and fire category strings are joined by the
        /// separator literal.
        /// </summary>
        [LightingCopy]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.EnvRoomAndEnvFireCategory)]
        public string EnvRoomAndEnvFireCategory
        {
            get
            {
                if (EnvRoomCategory == EnvRoomCategoryEnum.Normal && EnvFireCategory == EnvFireCategoryEnum.NotNormalized)
                {
                    return "-";
                }
                var envRoomCategory = GetEnvRoomCategory();
                if (EnvFireCategory == EnvFireCategoryEnum.NotNormalized)
                {
                    return envRoomCategory;
                }
                var envFireCategory = GetEnvFireCategory();
                if (EnvRoomCategory == EnvRoomCategoryEnum.Normal)
                {
                    return envFireCategory;
                }
                return envRoomCategory + "{\\n}" + envFireCategory;
            }
        }

        private string GetEnvRoomCategory()
        {
            return EnumManager.GetStringValue(typeof(EnvRoomCategoryEnum), EnvRoomCategory);
        }

        private string GetEnvFireCategory()
        {
            return EnumManager.GetStringValue(typeof(EnvFireCategoryEnum), EnvFireCategory);
        }

        /// <summary>
        /// Looked up on every access and null when there is no contour or the contour has no such
        /// extension.
        /// </summary>
        private CaeRoomExtension CaeRoomExtension => Contour?.GetExtension<CaeRoomExtension>();

        /// <summary>
        /// Set from the prototype record's EnvExplFzCategory field in SetFromRecord.
        /// </summary>
        [PropertyOrder(201)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.Env123FzCategory, Category = WireCommonLocalizationDictionary.EnvCategory, Description = WireCommonLocalizationDictionary.Env123FzCategoryTooltip)]
        [LightingCopy]
        [EnableDocEnumDisplayName]
        [RoomExplField(Text = WireCommonLocalizationDictionary.Env123FzCategory)]
        public EnvFire123FzCategoryEnum EnvFire123FzCategory { get; set; }

        /// <summary>
        /// Shown in the grid only when the EnvExplCategoryIsExplosion filter allows it, and used in
        /// the tooltip's explosive branch.
        /// </summary>
        [PropertyOrder(204)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureCategory, Category = WireCommonLocalizationDictionary.EnvCategory)]
        [LightingCopy]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureCategory)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.ESN.ElContours.PropertyVisible.PropertyVisible.EnvExplCategoryIsExplosion))]
        public EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory { get; set; }

        [PropertyOrder(205)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureGroup, Category = WireCommonLocalizationDictionary.EnvCategory)]
        [LightingCopy]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureGroup)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.ESN.ElContours.PropertyVisible.PropertyVisible.EnvExplCategoryIsExplosion))]
        public EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup { get; set; }

        [PropertyOrder(206)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvSurrounding, Category = WireCommonLocalizationDictionary.EnvCategory)]
        [LightingCopy]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvSurrounding)]
        public EnvSurroundingEnum EnvSurrounding { get; set; }

        /// <summary>
        /// Gives "-" for non-explosive rooms, otherwise category and group joined by a comma; the
        /// setter does nothing.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureCategoryAndGroup)]
        public string EnvExplosionMixtureCategoryAndGroup
        {
            get
            {
                if (EnvExplCategory == EnvExplCategoryEnum.Not_explosion) return "-";
                return EnumManager.GetStringValue(EnvExplosionMixtureCategory) + ", " + EnumManager.GetStringValue(EnvExplosionMixtureGroup);
            }
            set { }
        }

        /// <summary>
        /// Replaces the obsolete enum below; Load fills it when it is empty.
        /// </summary>
        [PropertyOrder(300)]
        [UgoProperty]
        [RoomExplField(Text = ElsLocalizationDictionary.EnvironmentLightLookCategory)]
        [TypeConverter(typeof(EnvironmentLightingTypeRoomConverter))]
        public string EnvironmentLightLookCategory { get; set; }

        /// <summary>
        /// Private and obsolete; it is read only by Load to fill the string category.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        private EnvLightLookCategoryEnum EnvLightLookCategory { get; set; }

        /// <summary>
        /// Returns the same value as EnvLumLl.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvLum)]
        public double EnvLum => EnvLumLl;

        /// <summary>
        /// Converts millimetres in the lighting data to metres, so 800 mm reads as 0.8 and writing
        /// 1.2 stores 1200.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvWorkSurfaceHeight)]
        [Obsolete]
        public double WorkSurfaceHeight
        {
            get { return (LumRoomData.WorkSurfaceHeightMm / 1000); }
            set { LumRoomData.WorkSurfaceHeightMm = value * 1000; }
        }

        /// <summary>
        /// Stored in LumRoomData rather than on this extension.
        /// </summary>
        [RoomExplField(Text = ElsLocalizationDictionary.LumRoomWorkSurfaceHeightMm)]
        public double WorkSurfaceHeightMm
        {
            get { return LumRoomData.WorkSurfaceHeightMm; }
            set { LumRoomData.WorkSurfaceHeightMm = value; }
        }

        [PropertyOrder(305)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EnvCalcLux)]
        public double CalcLux
        {
            get { return LumRoomData.CalcLux; }
            set { LumRoomData.CalcLux = value; }
        }

        /// <summary>
        /// Holds at most one image, added only when at least one calculation has completed;
        /// otherwise the list is empty.
        /// </summary>
        public IEnumerable<Enum> TreeImages
        {
            get
            {
                var result = new List<Enum>();
                if (LumRoomData.KiCalcComplete || LumRoomData.PmCalcComplete)
                {
                    result.Add(CalcMethodImage);
                }
                return result;
            }
        }

        /// <summary>
        /// Both flags set gives the mixed image, one flag gives its own image, and no flag falls
        /// back to the mixed image, which TreeImages never requests.
        /// </summary>
        [SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
        private Enum CalcMethodImage
        {
            get
            {
                var lumRoomData = LumRoomData;

                if (lumRoomData != null && lumRoomData.KiCalcComplete && lumRoomData.PmCalcComplete)
                {
                    return ElsImages.LumRoomDataMixedCalc;
                }

                if (LumRoomData.KiCalcComplete)
                {
                    return ElsImages.LumRoomDataKiCalc;
                }

                if (LumRoomData.PmCalcComplete)
                {
                    return ElsImages.LumRoomDataPmCalc;
                }

                return ElsImages.LumRoomDataMixedCalc;
            }
        }

        /// <summary>
        /// Unlike the EnvRoomCategory setter, this writes to CaeRoomExtension directly, so the
        /// contour must have one; reflection coefficients and the safety factor go into
        /// LumRoomData.
        /// </summary>
        private void SetFromRecord(ElRoomPrototypeRecord record)
        {
            CaeRoomExtension.EnvRoomCategory = record.EnvRoomCategory;
            EnvFire123FzCategory = record.EnvExplFzCategory;
            EnvExplCategory = record.EnvExplCategory;
            EnvFireCategory = record.EnvFireCategory;
            EnvExplosionMixtureCategory = record.EnvExplosionMixtureCategory;
            EnvExplosionMixtureGroup = record.EnvExplosionMixtureGroup;
            EnvSurrounding = record.EnvSurrounding;
            EnvTemperature = record.EnvTemperature;
            EnvironmentLightLookCategory = record.EnvLightLookCategory;
            EnvLumLl = record.EnvLumLl;
            // Through the property, this lands in LumRoomData.WorkSurfaceHeightMm.
            WorkSurfaceHeightMm = record.WorkSurfaceHeightMm;
            LumRoomData.SafeCoefK = record.SafeCoefK;
            LumRoomData.RoCeiling = record.CeilReflection;
            LumRoomData.RoWalls = record.WallReflection;
            LumRoomData.RoSurface = record.FloorReflection;
        }

        /// <summary>
        /// Room height in metres, so a 3000 mm room gives 3.
        /// </summary>
        [Obsolete]
        double ILpmArea.LpmAreaHeight => Contour.RoomHeightMm / 1000;

        double ILpmAreaCore.LpmAreaHeightMm => Contour.RoomHeightMm;

        /// <summary>
        /// Inserts the contour's room name into the localized format string.
        /// </summary>
        string ILpmAreaCore.LpmAreaDescription
        {
            get
            {
                return string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LpmAreaDescription),
                                     Contour.RoomName);
            }
        }

        /// <summary>
        /// Gives the calculation interface the same lighting data object, with its back reference
        /// set by the getter.
        /// </summary>
        ILpmCalcData ILpmAreaCore.LpmCalcData => LumRoomData;

        /// <summary>
        /// Creates a new empty markers object on each read.
        /// </summary>
        public override MarkersItemObject MarkersItem => new MarkersItemObject();
    }
}
