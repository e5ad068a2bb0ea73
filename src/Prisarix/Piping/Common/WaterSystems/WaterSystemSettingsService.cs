/*
 * Keeps a project's water systems in a dictionary keyed by Id, loads them from and saves them to a
 * table file in a given folder, and answers lookups by id, name, type and FeadSystem flag.
 * Subclasses provide the file name, the default system id, the out-of-date check and the default
 * systems. The defaults are created whenever the file is missing, out of date, empty or
 * unreadable. Save does nothing until Load has set the file path. The layer methods merge a
 * system's own layer with per-node-type layer settings and pass the result to the layer service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Studio.Utils;

namespace Prisarix.Piping.Common.WaterSystems
{
    public abstract class WaterSystemSettingsService : IWaterSystemService, IWaterSystemBaseService
    {
        #region Protected Fields

        /// <summary>
        /// Keyed by each system's Id. Lookups by name or flag scan the values.
        /// </summary>
        protected IDictionary<int, IWsSystemBaseSettings> SettingsList { get; } = new Dictionary<int, IWsSystemBaseSettings>();

        protected readonly ISystemSettingsCreator Creator;

        #endregion

        #region Private Fields

        private string _filePath;

        private readonly IAcadLayerService _acadLayerService;
        private readonly ISettingsService _settingsService;

        #endregion

        protected WaterSystemSettingsService(ISystemSettingsCreator creator, IAcadLayerService acadLayerService, ISettingsService settingsService)
        {
            Guard.ThrowIf.Argument.IsNull(creator, nameof(creator));
            Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));

            Creator = creator;
            _acadLayerService = acadLayerService;
            _settingsService = settingsService;
        }

        public abstract int GetDefaultSystemId();

        protected abstract string SystemSettingsFileName { get; }

        protected abstract bool ProjectVersionIsOutOfDate { get; }

        #region IWaterSystemBaseService Members

        /// <summary>
        /// Fills the dictionary with the defaults without touching any file, so Save stays a no-op
        /// until Load sets a path.
        /// </summary>
        public void Init()
        {
            CreateDefaultSettings();
        }

        public string AddText => LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.ДобавитьСистему);

        public string RemoveText => LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.УдалитьСистему);

        public string TitleText => LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.Системы);

        public string ConfirmText => LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.ВыДействительноХотитеУдалитьСистему__0___);

        /// <summary>
        /// Returns a new list on each call, so adding to or removing from it leaves the dictionary
        /// unchanged.
        /// </summary>
        public List<IWsSystemBaseSettings> AllSettings => new List<IWsSystemBaseSettings>(SettingsList.Values);

        public void RemoveItem(int id)
        {
            // Removing an unknown id does nothing.
            SettingsList.Remove(id);
        }

        public IWsSystemBaseSettings CreateItem()
        {
            return CreateSystem();
        }

        protected abstract void CreateDefaultSettings();
 
        #endregion

        #region Implementation of IWaterSystemService

        List<string> IWaterSystemService.GetWaterSystemNames()
        {
            // Names come back sorted by Order, not by Id.
            return SettingsList.Values.OrderBy(s => s.Order).Select(settings => settings.Name).ToList();
        }

        public event EventHandler WaterSystemsChanged;

        public void OnWaterSystemsChanged()
        {
            WaterSystemsChanged?.Invoke(this, EventArgs.Empty);
        }

        int IWaterSystemService.GetSystemIdByName(string name)
        {
            var pair = SettingsList.FirstOrDefault(p => p.Value.Name == name);
            // When no system matches, FirstOrDefault returns the default pair (key 0, null value),
            // which maps to -1. If names repeat, the id returned depends on the dictionary's
            // enumeration order.
            return pair.Equals(default(KeyValuePair<int, IWsSystemBaseSettings>)) ? -1 : pair.Key;
        }

        public IEnumerable<IWsSystemBaseSettings> GetFeadSystems()
        {
            // Systems with Id 0 are excluded here and in GetReturnSystems. Both results are lazy
            // and reflect the dictionary at the time they are enumerated.
            return SettingsList.Where(pair => pair.Value.FeadSystem && pair.Value.Id != 0).Select(pair => pair.Value);
        }

        public IEnumerable<IWsSystemBaseSettings> GetReturnSystems()
        {
            return SettingsList.Where(pair => !pair.Value.FeadSystem && pair.Value.Id != 0).Select(pair => pair.Value);
        }

        public IEnumerable<IWsSystemBaseSettings> GetSystemsByType(TbNetType systemType)
        {
            return SettingsList.Values.Where(system => system.WaterSystemType == systemType);
        }

        string IWaterSystemService.GetSystemNameById(int id)
        {
            var system = GetSystem(id);
            return system != null ? system.Name : LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.СистемаНеНайдена);
        }

        string IWaterSystemService.GetSystemShortNameById(int id)
        {
            var system = GetSystem(id);
            return system != null ? system.ShortSystemName : string.Empty;
        }

        public int GetSuitableSecondTubeId(int systemId)
        {
            // GetSystem falls back to the default system, so an unknown systemId is matched
            // against the default system's FeadSystem flag.
            var firstSystem = GetSystem(systemId);
            if (firstSystem == null)
                return -1;
            // Picks the first system whose FeadSystem flag is the opposite of the given system's.
            // For example, for a system with FeadSystem true, this returns the first system with
            // false, or -1 if every system is true.
            var system = SettingsList.Select(s => s.Value)
                                     .Where(s => s.FeadSystem != firstSystem.FeadSystem)
                                     .ToList();
            return system.Any() ? system.First().Id : -1;
        }

        void IWaterSystemService.SetLayerForObject(IAcadNode node, int id)
        {
            if (node == null) return;
            ((IWaterSystemService) this).SetLayerForObject(node, id, node.GetType());
        }

        string IWaterSystemService.GetLayerNameForType(Type nodeType, int id)
        {
            if (!SettingsList.ContainsKey(id))
                return string.Empty;
            var settingsLayer = _settingsService.LayerSettings.GetLayer(nodeType.Name);
            // If the type has its own layer settings, the name is "SystemName_TypeLayer", for
            // example "Supply_Pipes". Otherwise the system's own Layer is returned.
            return settingsLayer != null ? CombineLayerName(id, settingsLayer) : SettingsList[id]?.Layer;
        }

        string IWaterSystemService.SetLayerForObject(IAcadNode node, int id, Type layerType)
        {
            // GetLayer always builds a new layer, so baseLayer is null only when the id is
            // unknown.
            var baseLayer = SettingsList.ContainsKey(id) ? SettingsList[id].GetLayer() : null;
            if (baseLayer == null)
                return null;
            // The system's colour is kept. When the node type has its own layer settings, the
            // name, line weight and printable flag are taken from those settings.
            var tubeLayer = new AcadSystemLayer(baseLayer);
            var settingsLayer = _settingsService.LayerSettings.GetLayer(layerType.Name);
            if (settingsLayer != null)
            {
                tubeLayer.LayerName = CombineLayerName(id, settingsLayer);
                tubeLayer.LineWeigh = settingsLayer.LineWeigh;
                tubeLayer.IsPrintable = settingsLayer.IsPrintable;
            }

            // With a node, the layer is applied to that node. Without one, the layer is only
            // created.
            if (node != null)
                _acadLayerService.SetObjectLayer(node, tubeLayer);
            else
                _acadLayerService.CreateLayer(-1, tubeLayer);

            return tubeLayer.LayerName;
        }

        private string CombineLayerName(int id, AcadSystemLayer settingsLayer)
        {
            // Callers check that the id is present, because the indexer throws for a missing key.
            return SettingsList[id].Name + "_" + settingsLayer.LayerName;
        }

        bool IWaterSystemService.IsSystemId(int id)
        {
            return SettingsList.ContainsKey(id);
        }

        public TbNetType GetWaterSystemType(int id)
        {
            var system = GetSystem(id);
            // Because of the fallback in GetSystem, an unknown id returns the default system's
            // type. None is returned only when the default system is also missing.
            return system == null ? TbNetType.None : system.WaterSystemType;
        }
 
        #endregion

        #region Load & Save

        public void Load(string path)
        {
            // The dictionary is cleared and the path is set before loading, and
            // WaterSystemsChanged is raised after loading whichever way it ended.
            SettingsList.Clear();
            _filePath = OS.PathCombiner.Combine(path, SystemSettingsFileName);
            LoadFromFile();
            OnWaterSystemsChanged();
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(_filePath))
                return;

            // The table is written with the type from Creator, so it must match the type the file
            // is opened with.
            TableFile.Save(Creator.GetSystemSettingsType(), SettingsList.Values, _filePath);
        }

        #endregion

        #region Private Methods

        public void LoadFromFile()
        {
            try
            {
                SettingsList.Clear();
                // A missing file or an out-of-date project version replaces the stored systems
                // with the defaults.
                if (!File.Exists(_filePath) || ProjectVersionIsOutOfDate)
                {
                    CreateDefaultSettings();
                    return;
                }

                var objects = TableFile.Open(Creator.GetSystemSettingsType(), _filePath).OfType<IWsSystemBaseSettings>().ToList();
                foreach (var s in objects)
                {
                    // A stored Order of 0 becomes one more than the current maximum, counting
                    // orders already reassigned. For example, orders 0, 2, 0 become 3, 2, 4.
                    s.Order = s.Order == 0 ? CreateOrder(objects) : s.Order;
                    // A repeated Id throws here and lands in the catch, which replaces everything
                    // with the defaults.
                    SettingsList.Add(s.Id, s);
                }

                if (SettingsList.Count == 0)
                {
                    CreateDefaultSettings();
                }

            }
            catch
            {
                // Any failure while reading or adding ends with only the default systems in the
                // dictionary.
                CreateDefaultSettings();
                // The defaults must not be written over a settings file that could not be read.
                _filePath = null;
            }
        }

        private IWsSystemBaseSettings CreateSystem()
        {
            var sb = Creator.CreateSystemSettings();
            // A new system gets the smallest unused Id and an Order after all existing ones.
            sb.Id = CreateId();
            sb.Order = CreateOrder(SettingsList.Values);
            SettingsList.Add(sb.Id, sb);
            return sb;
        }

        private int CreateOrder(ICollection<IWsSystemBaseSettings> settings)
        {
            // An empty collection gives 1. Otherwise the result is the largest Order plus one, so
            // gaps left by removed systems are not reused.
            return !settings.Any() ? 1 : settings.Max(s => s.Order) + 1;
        }

        private int CreateId()
        {
            // Starts at 1, so 0 is never produced. With ids {1, 2, 4} this returns 3.
            var id = 1;
            while (SettingsList.ContainsKey(id))
                id++;
            return id;
        }

        #endregion

        public IWsSystemBaseSettings GetSystem(int id)
        {
            if (SettingsList.TryGetValue(id, out var settings))
                return settings;
            // An unknown id falls back to the system with the subclass's default id. The result is
            // null only when that system is missing too.
            return SettingsList.TryGetValue(GetDefaultSystemId(), out var defaultSettings) ? defaultSettings : null;
        }
    }
}
