/*
 * Holds the workplace placement settings shown on a floating property page: workplace type from
 * the database, mounting height, layer and symbol. One shared instance is created lazily and
 * dropped by ResetSettings. Choosing a database type copies its layer and height. The settings can
 * also be filled from last-used entries, saved back into them, or taken from a workplace already
 * on the plan. Every assignment to the symbol asks the workplace service to break the running user
 * input.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    public sealed class ScsWorkPlaceSettings : FloatingPropertyPageViewModel
    {
        private readonly IScsWorkPlaceService _scsWorkPlaceService;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly IWoUgoManager _woUgoManager;
        /// <summary>
        /// Backing field for Instance; it is null until first access and again after ResetSettings.
        /// </summary>
        private static ScsWorkPlaceSettings? _instance;

        private ScsWorkPlaceDbKit? _selectedWorkPlace;
        private WoUgoData _workPlaceUgo;

        /// <summary>
        /// The constructor is private, so Instance is the only way to get an object. Services are
        /// resolved here once per instance.
        /// </summary>
        private ScsWorkPlaceSettings()
        {
            _scsWorkPlaceService = CwPlatform.ResolveNotNull<IScsWorkPlaceService>();
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            _woUgoManager = CwPlatform.ResolveNotNull<IWoUgoManager>();

            // Chooses an initial symbol so WorkPlaceUgo has a value before the user picks one.
            SetDefaultUgo();
        }

        /// <summary>
        /// Takes the first symbol in the manager's list whose element type is a workplace, or the
        /// default value when there is none. Both paths go through the WorkPlaceUgo setter, so both
        /// also break user input.
        /// </summary>
        private void SetDefaultUgo()
        {
            _woUgoManager.GetUgoList(out var ugoList);

            foreach (var ugo in ugoList.Where(woUgoData => woUgoData.UgoElemTypeId == (int) ObjectTypeEnum.ScsWorkPlace))
            {
                WorkPlaceUgo = ugo;
                return;
            }

            WorkPlaceUgo = default;
        }

        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
        public static ScsWorkPlaceSettings Instance => _instance ?? (_instance = new ScsWorkPlaceSettings());

        public static void ResetSettings()
        {
            _instance = null;
        }

        [PropertyOrder(100)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ТипРабочегоМестаПроперти,
            Category = ObjectLibScsLocalizationDictionary.КатегорияРабочиеМесталПроперти)]
        [Editor(typeof(DbEditorExistObjectNotFiltred), typeof(UITypeEditor))]
        public ScsWorkPlaceDbKit? SelectedWorkPlace
        {
            get => _selectedWorkPlace;
            set
            {
                // Assigning null clears the type but keeps the current height and layer.
                _selectedWorkPlace = value;
                if (SelectedWorkPlace == null)
                    return;

                SetParametersFromDb();
            }
        }

        private void SetParametersFromDb()
        {
            // An empty layer name in the database leaves the current layer as it is. The height is
            // always replaced by the database mount height.
            if (!string.IsNullOrEmpty(SelectedWorkPlace!.LayerName))
            {
                LayerName = SelectedWorkPlace.LayerName;
            }
            Height = SelectedWorkPlace.MountHeight;
        }

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.ОбозначениеВысотыМестаУстановки,
            Category = ObjectLibScsLocalizationDictionary.КатегорияРабочиеМесталПроперти)]
        public double Height { get; set; }

        [PropertyOrder(102)]
        [Property(Text = PlatformLocalizationDictionary.ОбозначениеСлоя,
            Category = ObjectLibScsLocalizationDictionary.КатегорияРабочиеМесталПроперти)]
        [TypeConverter(typeof(WpConfigLayerValuesProvider))]
        public string? LayerName { get; set; }


        [PropertyOrder(103)]
        [Property(Text = PlatformLocalizationDictionary.ОбозначениеУсловного, Category = ObjectLibScsLocalizationDictionary.КатегорияРабочиеМесталПроперти,
            TypeConverter = typeof(Prisarix.Acad.Converters.UgoTypeConverter),
            EditorType = typeof(SelectObjectEditor<WorcPlaceUgoSelector>))]
        public WoUgoData WorkPlaceUgo
        {
            get
            {
                // Checked on every read: if the manager no longer knows the stored symbol name,
                // the default is chosen again. That choice goes through the setter, so it also
                // breaks user input.
                if (!IsWorkPlaceUgoExist())
                {
                    SetDefaultUgo();
                }
                return _workPlaceUgo;
            }

            set
            {
                _workPlaceUgo = value;
                // Runs on every assignment, including the fallback in the getter and the restore
                // from last-used data.
                _scsWorkPlaceService.BreakUserInput();
            }
        }

        private bool IsWorkPlaceUgoExist()
        {
            // Looks the symbol up by name only; the returned data is discarded.
            return _woUgoManager.GetUgoData(_workPlaceUgo.UgoName, out _) == ErrCode.Ok;
        }

        public object SelectWorkPlaceUgo()
        {
            // Opens the symbol base filtered to the workplace type id. When the call returns
            // false, the current symbol is returned, so the editor keeps its value.
            if (_ugoBaseComponent.ShowUgoBase(out var data, _ugoTypes.GetTypeId(typeof(ScsWorkPlace)), false)){
                return data;
            }
            return _workPlaceUgo;
        }

        protected override IEnumerable<PropertyGridButtonCommandItem> GetToolStripItems()
        {
            var list = new List<PropertyGridButtonCommandItem>
            {
                new PropertyGridButtonCommandItem
                {
                    AutomationId = "_pickConfigOfWpFromPlane",
                    Image = Platform.Images.WoDeleteOldPlMapSgmnf,
                    Text = ObjectLibScsLocalizationDictionary.ПолучитьКонфигурациюИзПлана.GetLocalizedString(),
                    ToolTip = ObjectLibScsLocalizationDictionary.ПолучитьКонфигурациюИзПлана.GetLocalizedString()
                }
            };
            // The click is forwarded, with its sender and arguments, to the workplace service.
            list[0].Click += (o, e) => _scsWorkPlaceService.InstanceOnPlanWpSelection(o, e);
            return list;
        }

        public override string Title => ObjectLibScsLocalizationDictionary.ТипРабочиеМестаЗагл.GetLocalizedString();

        public override bool ShowLastUsedOptions => true;

        public override void SetFromLastUsedData(LastSelectedMenuItem? lastUsedCanalOptionsItem)
        {
            // Last-used items of other types are ignored.
            if (lastUsedCanalOptionsItem is LastUsedWorkPlaceOptionsItem wpData)
            {
                SetFromLastUsedData(wpData);
            }
        }

        public override void RemoveLastUsed(LastSelectedMenuItem lastUsedCanalOptionsItem)
        {
            if (lastUsedCanalOptionsItem is LastUsedWorkPlaceOptionsItem opItem)
            {
                // Only workplace entries are removed from the last-used store.
                LastUsedWpOptions.Instance.RemoveData(opItem);
            }
        }

        public void SetFromLastUsedData(LastUsedWorkPlaceOptionsItem wpData)
        {
            // The type is set first because its setter loads height and layer from the database.
            // The next lines then overwrite those with the stored values.
            SelectedWorkPlace = wpData.SelectedWorkPlace;
            Height = wpData.Height;
            LayerName = wpData.LayerName;
            WorkPlaceUgo = wpData.WorkPlaceUgo;
        }

        public override IEnumerable<LastSelectedMenuItem> LastUsedOptions => LastUsedWpOptions.Instance.LastUsedOptionsItems;

        public void SetLastUsed(LastUsedWorkPlaceOptionsItem obj)
        {
            obj.Height = Height;
            obj.LayerName = LayerName;
            obj.SelectedWorkPlace = SelectedWorkPlace;
            // Reading WorkPlaceUgo here can replace a symbol the manager no longer knows with the
            // default before it is stored.
            obj.WorkPlaceUgo = WorkPlaceUgo;

            if (SelectedWorkPlace != null)
            {
                // The layer color is stored only when a type is selected; otherwise the entry
                // keeps the color it already had.
                obj.LayerColor = SelectedWorkPlace.LayerColor;
            }
        }

        public bool SetFromWorkPlace(IAcadObject arg)
        {

            if (arg is ScsWorkPlace workPlace)
            {
                // The type is taken first, so the height and layer copied from the workplace then
                // replace the database values this assignment sets.
                SelectedWorkPlace = workPlace.Db;
                Height = workPlace.MountingHeightMm;
                LayerName = workPlace.LayerName;

                // The symbol is replaced only when the manager finds symbol data for the drawing
                // object; otherwise the previous symbol stays. The method returns true for any
                // workplace either way.
                if (_woUgoManager.GetWoUgoData(workPlace.AcId, out var ugoData) == ErrCode.Ok)
                {
                    WorkPlaceUgo = ugoData;
                }

                return true;
            }
            // Any object that is not a workplace leaves the settings unchanged.
            return false;
        }
    }
}
