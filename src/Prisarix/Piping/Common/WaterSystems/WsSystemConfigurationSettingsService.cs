/*
 * Keeps an in-memory map of water tube configurations keyed by integer id, filled by Load from an
 * XML table file in a given folder, or from one default per water system name, and written back by
 * Save. Load must run before Save writes anything, because Save needs the path that Load sets.
 * Every new configuration comes from the creator with an id one past the current maximum and goes
 * straight into the map. GetConfigurationByProps and UpdateConfigurationSettings reuse a matching
 * configuration where one exists and create one otherwise.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.WaterSystems
{
	[Component]
	public sealed class WsSystemConfigurationSettingsService : IWaterSystemConfigurationService
	{
		private string _filePath;
		private readonly IWaterSystemService _waterSystemService;
        private readonly IWsSystemConfigurationCreator _wsSystemConfigurationCreator;
        private readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Keys are the ids handed out by CreateId, and Dictionary.Add throws on a key that is
        /// already present.
        /// </summary>
        private IDictionary<int, IWaterTubeConfiguration> SettingsList { get; } = new Dictionary<int, IWaterTubeConfiguration>();
        private static string SystemSettingsFileName => "systemConfigationSettings.xml";
        public WsSystemConfigurationSettingsService(
            IWaterSystemService waterSystemService,
            IWsSystemConfigurationCreator wsSystemConfigurationCreator,
            IAcadNetFactory netFactory
			)
		{
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));
            Guard.ThrowIf.Argument.IsNull(wsSystemConfigurationCreator, nameof(wsSystemConfigurationCreator));
            _waterSystemService = waterSystemService;
            _wsSystemConfigurationCreator = wsSystemConfigurationCreator;
            _netFactory = netFactory;
        }

		public void Load(string path)
		{
			SettingsList.Clear();
			// The file name is fixed, so each folder passed to Load holds at most one settings
			// file.
			_filePath = Prisarix.OS.PathCombiner.Combine(path, SystemSettingsFileName);
			LoadFromFile();
		}

        public void Save()
        {
            // Does nothing until Load has set a path, or when Load could not read the file.
            if (string.IsNullOrEmpty(_filePath))
                return;
            TableFile.Save(typeof(WsSystemConfigurationSettings), SettingsList.Values, _filePath);
        }

        public void AddConfiguration(IWaterTubeConfiguration addedConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(addedConfiguration, nameof(addedConfiguration));
            var newSettings = _wsSystemConfigurationCreator.Create(CreateId(), addedConfiguration);
            // The creator receives the source configuration, yet the tube colour is still copied
            // onto the result here.
            newSettings.TubeColor = addedConfiguration.TubeColor;
            SettingsList.Add(newSettings.Id, newSettings);
        }

        public void RemoveConfiguration(IWaterTubeConfiguration selectedConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(selectedConfiguration, nameof(selectedConfiguration));
            // An id that is not in the map is ignored, because Dictionary.Remove returns false
            // instead of throwing.
            SettingsList.Remove(selectedConfiguration.Id);
        }

        private void LoadFromFile()
		{
			try
			{
				// A missing file is not an error: defaults are created and _filePath is kept, so
				// the next Save writes a new file.
				if (!File.Exists(_filePath))
				{
					CreateDefaultSettings();
					return;
				}

				// If the file holds two settings with the same Id, the Add below throws, and the
				// catch replaces everything with defaults.
				var loadedSettings = TableFile.Open(typeof(WsSystemConfigurationSettings), _filePath);
				SettingsList.Clear();
				foreach (WsSystemConfigurationSettings setting in loadedSettings)
					SettingsList.Add(setting.Id, setting);
			}
			catch
			{
				// Keeps the unreadable file from being overwritten by the defaults.
				_filePath = null;
				CreateDefaultSettings();
			}
		}

        /// <summary>
        /// A new network is loaded, and each trace thread or vertical pipe part whose key is not
        /// yet known gets its own configuration. The local dictionary only stops duplicates within
        /// this scan. The new configurations reach SettingsList through CreateConfiguration, not
        /// through the dictionary.
        /// </summary>
        public void UpdateConfigurationSettings()
        {
            var net = _netFactory.NewNet();
            net.Load();
            Dictionary<ConfigurationSettingKey, IWaterTubeConfiguration> dictionary = GetConfigurationDictionary();
            
            foreach (var node in net.Nodes)
            {
                if (node is TbTraceThread tbTraceThread)
                {
                    var key = new ConfigurationSettingKey(tbTraceThread);
                    if (dictionary.ContainsKey(key))
                        continue;
                    var settings = CreateConfiguration(tbTraceThread);
                    dictionary.Add(key, settings);
                    continue;
                }
                
                if (node is TbVerticalPipePart pipePart)
                {
                    var key = new ConfigurationSettingKey(pipePart);
                    if (dictionary.ContainsKey(key))
                        continue;
                    var settings = CreateConfiguration(pipePart);
                    dictionary.Add(key, settings);
                }
            }
        }

        private Dictionary<ConfigurationSettingKey, IWaterTubeConfiguration> GetConfigurationDictionary()
        {
            // TryAdd keeps the first configuration when two stored ones produce equal keys under
            // this comparer.
            var dictionary = new Dictionary<ConfigurationSettingKey, IWaterTubeConfiguration>(ConfigurationSettingKey.ConfigurationSettingKeyComparer);
            var list = SettingsList.Values.ToList();
            foreach (var settings in list)
            {
                // Null values in the map are skipped rather than turned into keys.
                if (settings == null) continue;
                var key = new ConfigurationSettingKey(settings);
                dictionary.TryAdd(key, settings);
            }

            return dictionary;
        }

        private void CreateDefaultSettings()
		{
			SettingsList.Clear();
            // SettingsList was just cleared, so CreateId numbers the defaults 0, 1, 2 and so on,
            // in the order the names are returned.
            foreach (var sysName in _waterSystemService.GetWaterSystemNames())
            {
                var settings = _wsSystemConfigurationCreator.Create(CreateId(), sysName);
                SettingsList.Add(settings.Id, settings);
            }
        }

        /// <summary>
        /// Creates a configuration from an id alone and stores it before returning it.
        /// </summary>
        internal IWaterTubeConfiguration CreateConfiguration()
        {
            var settings = _wsSystemConfigurationCreator.Create(CreateId());
            SettingsList.Add(settings.Id, settings);
            return settings;
        }

        public IWaterTubeConfiguration CreateConfiguration(TbTraceThread traceThread)
        {
            return CreateConfiguration(traceThread.SystemId, traceThread.DbId, traceThread.InsulationId, traceThread.InsulationThickness);
        }


        public IWaterTubeConfiguration CreateConfiguration(TbVerticalPipePart pipePart)
		{
			return CreateConfiguration(pipePart.SystemId, pipePart.DbId, pipePart.InsulationId, pipePart.InsulationThickness);
		}

		public IWaterTubeConfiguration CreateConfiguration(
            int systemId,
            int dbId,
            int insulationDbId,
            double insulationThickness)
        {
            var settings = _wsSystemConfigurationCreator.Create(CreateId(), systemId, dbId, insulationDbId, insulationThickness);
            SettingsList.Add(settings.Id, settings);
            return settings;
        }


		/// <summary>
		/// Example: an empty map gives 0, and keys {0, 1, 5} give 6. Gaps left by removals are
		/// filled again only when the highest id is the one removed; after removing 5 from {0, 1,
		/// 5}, the next id is 2.
		/// </summary>
		private int CreateId()
		{
			if (!SettingsList.Any())
				return 0;
			return SettingsList.Keys.Max() + 1;
		}

        public List<string> GetWaterSystemConfigurationNames()
        {
            // Names are ordered by StringNumberComparer, and duplicate names are kept.
            return SettingsList.Values
                .OrderBy(tubeConfiguration => tubeConfiguration.Name, new StringNumberComparer())
                .Select(tubeConfiguration => tubeConfiguration.Name)
                .ToList();
        }

        public IReadOnlyList<IWaterTubeConfiguration> WaterSystemsByType()
        {
            return SettingsList.Values
                .OrderBy(tubeConfiguration => tubeConfiguration.Name, new StringNumberComparer())
                .ToList();
        }

        public IWaterTubeConfiguration GetConfiguration(int сonfigurationId)
        {
            // Returns null instead of throwing when the id is unknown.
            if (!SettingsList.TryGetValue(сonfigurationId, out var setting)) return null;
            return setting;
        }

        public IWaterTubeConfiguration GetConfigurationByProps(
            int systemId,
            int dbId,
            int insulationDbId,
            double insulationThickness
            )
        {
            var filtered = SettingsList.Values
                .Where(t => t.SystemId == systemId 
                           && EqualDbIds(t.DbId, dbId) 
                           && EqualDbIds(t.InsulationDbId, insulationDbId)
                           && t.InsulationThickness.EqualsWithEpsilon(insulationThickness))
                .ToList();
            // The first match is returned. With no match, a new configuration is created and
            // stored, so even a lookup can grow SettingsList.
            if (filtered.Count > 0)
                return filtered.FirstOrDefault();
            return CreateConfiguration(systemId, dbId, insulationDbId, insulationThickness);
        }

        private bool EqualDbIds(int first, int second)
        {
            // Any two ids that are both zero or negative count as equal. For example, 0 and -1
            // match, 3 and 3 match, and 0 and 3 do not.
            return first == second || (first <= 0 && second <= 0);
        }
    }
}
