/*
 * Keeps a settings table in FixtureUgoConfig.config that assigns a UGO to each fixture kind,
 * offers a tab for editing it, and answers which UGO a fixture should be drawn with. Activate
 * registers the table with SettingsManager, and Initialize adds this service to the settings
 * service. Each read of SettingsTabs reloads the UGO base and the file, and the file is saved when
 * the window closes. InitSetting rewrites the default records. Which defaults exist depends on the
 * application type and on FireCockType and DrainageHopperType being set beforehand. Lookups turn a
 * TbFixtureType into a UgoFixtures key, read the record by that key's string value, and fall back
 * to the HT_MODEL_BOLT UGO.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.ModuleBase;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Forms;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Settings;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.WS.Equipment;

namespace Prisarix.Piping.Common.Module
{
    [Component]
    public sealed class FixtureUgoSettingsService : CwComponent, IFixtureUgoSettingsService
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly ISettingsService _settingsService;
        private readonly IApplicationInformation _applicationInformation;
        private readonly IWoUgoManager _woUgoManager;
        /// <summary>
        /// Fallback UGO, used when no record exists for a fixture key or when the named UGO cannot
        /// be loaded.
        /// </summary>
        private const string DefaultUgoName = "HT_MODEL_BOLT";
        /// <summary>
        /// Every SettingsManager call in this class addresses the table by this file name.
        /// </summary>
        private const string FixtureUgoConfigFileName = "FixtureUgoConfig.config";

        public FixtureUgoSettingsService(IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes,
            ISettingsService settingsService, IApplicationInformation applicationInformation, IWoUgoManager woUgoManager)
        {
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            _ugoBaseComponent = ugoBaseComponent;
            _ugoTypes = ugoTypes;
            _settingsService = settingsService;
            _applicationInformation = applicationInformation;
            _woUgoManager = woUgoManager;
        }

        /// <summary>
        /// Вызывается при загрузке библиотеки изделия
        /// </summary>
        public override void Activate()
        {
            // Registers a table of FixtureUgoSetting records kept in a TableFile under the config
            // file name, with this component as its owner.
            SettingsManager.AddSettings<FixtureUgoSetting, TableFile>(FixtureUgoConfigFileName, this);
        }

        /// <summary>
        /// Регистрация модуля в платформе
        /// </summary>
        public override void Initialize()
        {
            _settingsService.AddSettingsAddIn(this);
        }

        /// <summary>
        /// Вкладки <see cref="ISettingsControl"/> для отображения настроек компонента в подсистеме.
        /// </summary>
        public List<ISettingsControl> SettingsTabs
        {
            get
            {
                var settingsTabs = new List<ISettingsControl>();
                // A new control and tab are created on every read of the property, and a close
                // handler is attached to each one.
                var control = new FixtureUgoSettingsControlForWpf();
                var settingsControl =
                    new SettingsControl(PipingCommonLocalizationDictionary.УГОАрматуры.GetLocalizedString(),
                        CaeProjectLocalizationDictionary.Ugo_арматуры.GetLocalizedString(), control);
                // The UGO base and the stored file are both refreshed before SetData, so the
                // control shows the current UGO list and the saved records.
                _ugoBaseComponent.ReloadUgoBase();
                LoadValues();
                control.SetData(SettingsManager.GetSettingRecords<FixtureUgoSetting>(FixtureUgoConfigFileName));
                // Closing the settings window triggers SaveValues, which writes the edited records
                // back to the config file.
                settingsControl.CloseSettingsWindow += TabCloseSettingsWindow;
                settingsTabs.Add(settingsControl);
                return settingsTabs;
            }
        }

        private void TabCloseSettingsWindow(object sender, System.EventArgs e)
        {
            SaveValues();
        }

        /// <summary>
        /// Wraps the default records from GetFixturesInitialInfo in a new list for InitSetting.
        /// </summary>
        private IEnumerable<FixtureUgoSetting> LoadData()
        {
            var fixtureUgoSetting = new List<FixtureUgoSetting>();
            var data = GetFixturesInitialInfo();
            fixtureUgoSetting.AddRange(data);
            return fixtureUgoSetting;
        }

        private void LoadValues()
        {
            // Load errors are swallowed, so the tab opens with whatever records SettingsManager
            // already holds.
            try
            {
                SettingsManager.LoadSetting(FixtureUgoConfigFileName);
            }
            catch (System.Exception)
            {
            }
        }

        private void SaveValues()
        {
            // Save errors are swallowed, so a failed write is reported neither to the window nor
            // to any caller.
            try
            {
                SettingsManager.SaveSetting(FixtureUgoConfigFileName);
            }
            catch (System.Exception)
            {
            }
        }

        private IEnumerable<FixtureUgoSetting> GetFixturesInitialInfo()
        {
            // Capacity 32 only sizes the list. Ten base entries follow, and several UgoFixtures
            // share one implementation type: ThreeWayValve uses Tap and ThreeWayClapper uses
            // Valve.
            var result = new List<FixtureUgoSetting>(32)
            {
                new(UgoFixtures.Gate, typeof(Gate)),
                new(UgoFixtures.Valve, typeof(Valve)),
                new(UgoFixtures.Tap, typeof(Tap)),
                new(UgoFixtures.ThreeWayValve, typeof(Tap)),
                new(UgoFixtures.ThreeWayClapper, typeof(Valve)),
                new(UgoFixtures.Reducer, typeof(Reducer)),
                new(UgoFixtures.Gag, typeof(Gag)),
                new(UgoFixtures.Thermometer, typeof(Thermometer)),
                new(UgoFixtures.Manometer, typeof(Manometer)),
                new(UgoFixtures.VibrationCompensator, typeof(VibrationCompensator))
            };

            // Only when ApplicationType is Водопровод is MaevskiValve added, backed by the Tap
            // type.
            if (_applicationInformation.ApplicationType == ApplicationTypeEnum.Водопровод)
            {
                result.Add(new FixtureUgoSetting(UgoFixtures.MaevskiValve, typeof(Tap)));
            }

            // Waterspray adds six more entries. Example: Waterspray with both optional types set
            // yields 10 + 6 + 2 + 2 = 20 records, while Водопровод with neither yields 10 + 1 + 2
            // = 13.
            if (_applicationInformation.ApplicationType == ApplicationTypeEnum.Waterspray)
            {
                result.Add(new FixtureUgoSetting(UgoFixtures.Sump, typeof(Sump)));
                result.Add(new FixtureUgoSetting(UgoFixtures.Cleanout, typeof(Cleanout)));
                result.Add(new FixtureUgoSetting(UgoFixtures.HeadRegulator, typeof(HeadRegulator)));
                result.Add(new FixtureUgoSetting(UgoFixtures.FireControllerFixture, typeof(FireControllerFixture)));
                result.Add(new FixtureUgoSetting(UgoFixtures.BranchPipe, typeof(BranchPipe)));
                result.Add(new FixtureUgoSetting(UgoFixtures.CleanoutEnd, typeof(CleanoutEnd)));
            }

            // The fire cock and drainage hopper records appear only if these types were assigned
            // before InitSetting runs. Without a record, GetUgoData falls back to the default UGO
            // name.
            if (FireCockType != null)
            {
                result.Add(new FixtureUgoSetting(UgoFixtures.FireCock, FireCockType));
            }

            if (DrainageHopperType != null)
            {
                result.Add(new FixtureUgoSetting(UgoFixtures.DrainageHopper, DrainageHopperType));
            }

            // The water gauge and pump entries are added in every application type, at the end of
            // the list.
            result.Add(new FixtureUgoSetting(UgoFixtures.TbWaterCouge, typeof(VerticalWaterCouge)));
            result.Add(new FixtureUgoSetting(UgoFixtures.Pump, typeof(Pump)));
            return result;
        }

        /// <summary>
        /// A null value means no FireCock record is created by GetFixturesInitialInfo.
        /// </summary>
        public System.Type FireCockType { get; set; }

        public System.Type DrainageHopperType { get; set; }

        public void InitSetting()
        {
            // Removing by Name before adding keeps one record per name and resets each listed
            // fixture to its default. Records whose names are not in the default list are left as
            // they are.
            foreach (var fixtureUgoSetting in LoadData())
            {
                SettingsManager.RemoveSettingRecord(FixtureUgoConfigFileName, fixtureUgoSetting.Name);
                SettingsManager.AddSettingRecord(FixtureUgoConfigFileName, fixtureUgoSetting);
            }
        }

        public string GetUgoNameByRealFixtureType(TbFixtureType fixtureType)
        {
            return GetUgoName(RealFixtureTypeToUgoFixture(fixtureType));
        }

        /// <summary>
        /// Looks the record up by the string value of the enum and returns null when no such record
        /// exists.
        /// </summary>
        public string GetUgoName(UgoFixtures fixtureType)
        {
            return SettingsManager
                .GetSettingRecord<FixtureUgoSetting>(FixtureUgoConfigFileName,
                    EnumManager.GetStringValue(fixtureType))?.SelectedUgoName;
        }

        public bool GetUgoData(UgoFixtures fixtureType, out WoUgoData ugoData)
        {
            var setting = SettingsManager.GetSettingRecord<FixtureUgoSetting>(
                FixtureUgoConfigFileName,
                EnumManager.GetStringValue(fixtureType));
            // With no record for the key, the default UGO is loaded instead. The result is true
            // only if the manager returns AU_RETCODE_OK.
            if (setting == null)
            {
                return _woUgoManager.GetUgoData(DefaultUgoName, out ugoData) == ErrCode.AU_RETCODE_OK; //ошибка
            }

            return GetUgoDataByName(setting.SelectedUgoName, out ugoData);
        }

        public bool GetUgoDataByName(string name, out WoUgoData ugoData)
        {
            // If the named UGO fails to load, the default UGO is tried. That fallback result is
            // returned without the UgoElemTypeId overwrite below.
            if (_woUgoManager.GetUgoData(name, out ugoData) != ErrCode.AU_RETCODE_OK)
            {
                //ошибка
                return _woUgoManager.GetUgoData(DefaultUgoName, out ugoData) == ErrCode.AU_RETCODE_OK;
            }

            // On success, the element type id is replaced with the id for
            // TbFixtureElementModelDwgView, whatever the loaded data carried.
            ugoData.UgoElemTypeId = _ugoTypes.GetTypeId(typeof(TbFixtureElementModelDwgView));
            return true;
        }

        /// <summary>
        /// Bolt maps to Gate and Muff to Reducer, and any value not listed falls to Valve. This
        /// mapping never yields ThreeWayValve, ThreeWayClapper or MaevskiValve, so their records
        /// are reached only through a UgoFixtures key.
        /// </summary>
        public UgoFixtures RealFixtureTypeToUgoFixture(TbFixtureType fixtureType)
        {
            switch (fixtureType)
            {
                case TbFixtureType.Bolt:
                    return UgoFixtures.Gate;
                case TbFixtureType.Valve:
                    return UgoFixtures.Valve;
                case TbFixtureType.Tap:
                    return UgoFixtures.Tap;
                case TbFixtureType.FireCock:
                    return UgoFixtures.FireCock;
                case TbFixtureType.Sump:
                    return UgoFixtures.Sump;
                case TbFixtureType.Cleanout:
                    return UgoFixtures.Cleanout;
                case TbFixtureType.HeadRegulator:
                    return UgoFixtures.HeadRegulator;
                case TbFixtureType.WaterGauge:
                    return UgoFixtures.TbWaterCouge;
                case TbFixtureType.FireControllerFixture:
                    return UgoFixtures.FireControllerFixture;
                case TbFixtureType.Muff:
                    return UgoFixtures.Reducer;
                case TbFixtureType.Gag:
                    return UgoFixtures.Gag;
                case TbFixtureType.Pump:
                    return UgoFixtures.Pump;
                case TbFixtureType.DrainageHopper:
                    return UgoFixtures.DrainageHopper;
                case TbFixtureType.BranchPipe:
                    return UgoFixtures.BranchPipe;
                case TbFixtureType.CleanoutEnd:
                    return UgoFixtures.CleanoutEnd;
                case TbFixtureType.Thermometer:
                    return UgoFixtures.Thermometer;
                case TbFixtureType.Manometer:
                    return UgoFixtures.Manometer;
                case TbFixtureType.VibrationCompensator:
                    return UgoFixtures.VibrationCompensator;
                default:
                    return UgoFixtures.Valve;
            }
        }

        /// <summary>
        /// Chains RealFixtureTypeToUgoFixture and GetUgoData, so unknown fixture types resolve to
        /// the Valve record.
        /// </summary>
        public bool GetUgoDataByRealFixtureType(TbFixtureType fixtureType, out WoUgoData ugoData)
        {
            return GetUgoData(RealFixtureTypeToUgoFixture(fixtureType), out ugoData);
        }
    }
}
