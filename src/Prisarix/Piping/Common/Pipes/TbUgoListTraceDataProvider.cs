/*
 * Builds legend rows for pipe traces found in a list of CAD objects, emitting one row per distinct
 * kind of pipe. A trace's kind depends on the water system of its first thread: when that system
 * colours pipes by diameter, kinds are told apart by a configuration key built from the thread.
 * Otherwise they are told apart by a descriptor looked up from the system's type in a fixed table.
 * Each row carries the first thread's layer, a text creator made from the descriptor, and the
 * descriptor's full name.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Report.UgoList;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using static Guard.ThrowIf;

namespace Prisarix.Piping.Common.Pipes
{
	public sealed class TbUgoListTraceDataProvider : IUgoListCustomDataProvider
	{
		private readonly IAboveTraceTextCreatorFactory _aboveTraceTextCreatorFactory;
		private readonly IWaterTubeConfigurationLayerService _configurationLayerService;
		private readonly IWaterSystemService _waterSystemService;
		/// <summary>
		/// Maps each network type to a short code and a full name. The localized strings are
		/// resolved once, when the instance is built, so they stay in the language that was current
		/// at that moment.
		/// </summary>
		private readonly Dictionary<TbNetType, TbNetTypeDescriptor> _tbTypeDictionary = new Dictionary<TbNetType, TbNetTypeDescriptor>
		{
			{TbNetType.ColdPotable, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.В1.GetLocalizedString(), PipingCommonLocalizationDictionary.ТрубопроводХолодногоВодоснабжения.GetLocalizedString())},
			{TbNetType.ColdFire, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.В2.GetLocalizedString(), PipingCommonLocalizationDictionary.ТрубопроводПротивопожарный.GetLocalizedString())},
			{TbNetType.HotFeed, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т3.GetLocalizedString(), PipingCommonLocalizationDictionary.ТрубопроводГорячегоВодоснабжения.GetLocalizedString())},
			{TbNetType.HotCirc, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т4.GetLocalizedString(), PipingCommonLocalizationDictionary.ТрубопроводГорячегоВодоснабженияЦиркуляционный.GetLocalizedString())},
			{TbNetType.SewerDomestic, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.К1.GetLocalizedString(), PipingCommonLocalizationDictionary.КанализацияБытовая.GetLocalizedString())},
			{TbNetType.SewerStorm, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.К2.GetLocalizedString(), PipingCommonLocalizationDictionary.КанализацияДождевая.GetLocalizedString())},
			{TbNetType.Heat, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т0.GetLocalizedString(), PipingCommonLocalizationDictionary.Теплопровод.GetLocalizedString())},
			{TbNetType.HeatFead, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т1.GetLocalizedString(), PipingCommonLocalizationDictionary.ПодающийТеплопровод.GetLocalizedString())},
			{TbNetType.HeatReturn, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т2.GetLocalizedString(), PipingCommonLocalizationDictionary.ОбратныйТрубопровод.GetLocalizedString())},
			{TbNetType.HeatFeedTech, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т5.GetLocalizedString(), PipingCommonLocalizationDictionary.ПодающийТеплопроводГорячейВодыДляТехнологическихПроцессов.GetLocalizedString())},
			{TbNetType.HeatReturnTech, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т6.GetLocalizedString(), PipingCommonLocalizationDictionary.ОбратныйТеплопроводГорячейВодыДляТехнологическихПроцессов.GetLocalizedString())},
			{TbNetType.SteamFead, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т7.GetLocalizedString(), PipingCommonLocalizationDictionary.ТрубопроводПарапровод.GetLocalizedString())},
			{TbNetType.SteamReturn, new TbNetTypeDescriptor(PipingCommonLocalizationDictionary.Т8.GetLocalizedString(), PipingCommonLocalizationDictionary.ТрубопроводКонденсата.GetLocalizedString())}
		};

		/// <summary>
		/// All three services are required; each is checked for null before any of them is stored.
		/// </summary>
		public TbUgoListTraceDataProvider(IWaterSystemService waterService, IAboveTraceTextCreatorFactory traceTextCreatorFactory, IWaterTubeConfigurationLayerService configurationLayerService)
		{
			Argument.IsNull(configurationLayerService, nameof(configurationLayerService));
			Argument.IsNull(waterService, nameof(waterService));
			Argument.IsNull(traceTextCreatorFactory, nameof(traceTextCreatorFactory));
			
			_waterSystemService = waterService;
			_aboveTraceTextCreatorFactory = traceTextCreatorFactory;
			_configurationLayerService = configurationLayerService;
		}

		/// <summary>
		/// Walks the list in order, so when several traces share a kind, the first one becomes the
		/// row's sample object.
		/// </summary>
		IEnumerable<UgoDataRow> IUgoListCustomDataProvider.GetRecordsData(IList<IAcadObject> list)
		{
			Argument.IsNull(list, nameof(list));

			var result = new List<UgoDataRow>();
			// Both sets are created anew on each call, so duplicates are only suppressed within a
			// single list and never across calls.
			var alreadyAddedDescriptors = new HashSet<TbNetTypeDescriptor>();
			var alreadyAddedConfigurations = new HashSet<ConfigurationSettingKey>(ConfigurationSettingKey.ConfigurationSettingKeyComparer);
			
			foreach (var acadObject in list)
			{
				// Objects that are not traces are skipped. CanAddData both decides whether the
				// trace is new and supplies its descriptor.
				if (acadObject is ITbTrace trace && CanAddData(trace, alreadyAddedConfigurations, alreadyAddedDescriptors, out var tubeDescriptor))
				{
					Variable.IsNull(tubeDescriptor, nameof(tubeDescriptor));

					// A trace with no threads gets an empty layer name instead of a lookup.
					var layer = string.Empty;
					if (trace.Threads.Any())
					{
						layer = _configurationLayerService.GetLayerFor(trace.Threads.First());
					}

					var dataRecord = new UgoDataRow
					{
						UgoObject = trace,
						IsTrace = true,
						TraceLayerName = layer,
						CustomProvider = this,
						AboveTraceTextCreator = _aboveTraceTextCreatorFactory.Create(tubeDescriptor),
						Description = tubeDescriptor.FullName
					};

					result.Add(dataRecord);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns true only the first time a kind is seen, recording it in whichever set applies;
		/// the descriptor is filled on every path. The diameter-colour check runs only when the
		/// trace has a first thread whose system is found.
		/// </summary>
		private bool CanAddData(ITbTrace trace, ISet<ConfigurationSettingKey> alreadyAddedConfigurations, ISet<TbNetTypeDescriptor> alreadyAddedDescriptors, out TbNetTypeDescriptor tubeDescriptor)
		{
			tubeDescriptor = null;

			var thread = trace.Threads.FirstOrDefault();
			if (thread != null)
			{
				var waterSystem = _waterSystemService.GetSystem(thread.SystemId);
				var isUseColorByDiam = waterSystem!=null && waterSystem.UseColorByDiameter;

				if (isUseColorByDiam)
				{
					// Keys are compared with ConfigurationSettingKeyComparer, so two threads with
					// equal configuration settings count as one kind.
					var traceId = new ConfigurationSettingKey(thread);
					tubeDescriptor = GetTubeUgoDescription(thread);

					if (!alreadyAddedConfigurations.Contains(traceId))
					{
						alreadyAddedConfigurations.Add(traceId);
						return true;
					}

					// A repeat configuration ends here, without falling through to the type-based
					// check below.
					return false;
				}
			}

			// Reached when the trace has no threads, its system is not found, or diameter
			// colouring is off. For example, two traces in separate systems that are both of type
			// ColdPotable give one row.
			tubeDescriptor = GetTubeUgoDescription(trace);

			if (!alreadyAddedDescriptors.Contains(tubeDescriptor))
			{
				alreadyAddedDescriptors.Add(tubeDescriptor);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads the thread from ThreadsProperties rather than Threads. If there is no thread, no
		/// system, or a type missing from the table, it builds a fallback descriptor.
		/// </summary>
		private TbNetTypeDescriptor GetTubeUgoDescription(ITbTrace trace)
		{
			var thread = trace.ThreadsProperties?.Threads.FirstOrDefault();
			if (thread != null)
			{
				var settings = _waterSystemService.GetSystem(thread.SystemId);

				if (settings != null && _tbTypeDictionary.ContainsKey(settings.WaterSystemType))
				{
					return _tbTypeDictionary[settings.WaterSystemType];
				}
			}

			// The fallback uses the same localized string for both the short name and the full
			// name.
			var emptyDef = PipingCommonLocalizationDictionary.ТрубопроводХолодногоВодоснабжения.GetLocalizedString();
			return new TbNetTypeDescriptor(emptyDef, emptyDef);
		}

		/// <summary>
		/// Requires the thread's water system to exist. The caller only reaches this after finding
		/// that system non-null. A null short system name becomes an empty string.
		/// </summary>
		private TbNetTypeDescriptor GetTubeUgoDescription(ITbTraceThread traceThread)
		{
			var settings = _waterSystemService.GetSystem(traceThread.SystemId);
			Variable.IsNull(settings, nameof(settings));

			var shortName = settings.ShortSystemName ?? string.Empty;
			var name = GetTraceFullName(traceThread);

			return new TbNetTypeDescriptor(shortName, name);
		}

		/// <summary>
		/// A thread with DbId zero or below is named from a formatted template holding its system's
		/// name. Any other DbId is named from the configuration that matches its system, DbId,
		/// insulation id and insulation thickness. If no configuration matches, the generic pipe
		/// name is used.
		/// </summary>
		private string GetTraceFullName(ITbTraceThread traceThread)
		{
			var service = CwPlatform.ResolveNotNull<IWaterSystemConfigurationService>();

			var name = traceThread.DbId <= 0
				? string.Format(PipingCommonLocalizationDictionary._0_Труба.GetLocalizedString(), traceThread.System.Name)
				: service.GetConfigurationByProps(
					traceThread.SystemId,
					traceThread.DbId,
					traceThread.InsulationId,
					traceThread.InsulationThickness)?.Name;
			name ??= PipingCommonLocalizationDictionary.Труба.GetLocalizedString();

			return name;
		}

		/// <summary>
		/// Reports support for the single device id 6006 and no other.
		/// </summary>
		bool IUgoListCustomDataProvider.Supports(int deviceId)
		{
			return deviceId == 6006;
		}
	}
}
