/*
 * Walks every IOpsFireSensor node of the network and asks the fire-zone model for the floor zone
 * that holds it. A sensor whose zone has a room counts as a success, and any other sensor gets its
 * own error with that sensor attached.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;
using Prisarix.CAE.ChecksLib;

namespace Prisarix.OPS.CheckModule.FireCheck
{
	/// <summary>
	/// Проверка "Все изоещатели принадлежат к какой-то ЗКПС"
	/// </summary>
	internal sealed class OpsNotifiersBelongToFireZoneCheck : CaeBaseCheck
	{
		/// <summary>
		/// Supplied by the caller, rejected if null in the constructor, and only read afterwards by
		/// Check.
		/// </summary>
		private readonly OpsNetFireZones _netFireZones;

		public OpsNotifiersBelongToFireZoneCheck(IAcadNet net, OpsNetFireZones netFireZones)
			: base(net)
		{
			Guard.ThrowIf.Argument.IsNull(netFireZones, nameof(netFireZones));

			_netFireZones = netFireZones;

			Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПринадлежностьОборудованияКЗкпс);
			NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПринадлежностьОборудованияКЗкпс);
		}


		protected override void Check()
		{
			var fireSensors = AcadNet.Nodes.OfType<IOpsFireSensor>();

			foreach (var sensor in fireSensors)
			{
				var floorFireZone = _netFireZones.GetDeviceFloorFireZone(sensor);
				// HasRoom is the only membership test; each sensor adds exactly one success or one
				// error, so the two counters sum to the number of sensors.
				if (floorFireZone.HasRoom)
				{
					//Счетчик успеха
					CountSuccObject++;
					continue;
				}

				var error = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.Извещатель__0__вне_ЗКСПС), sensor.Label));
				error.AddErrorObj(sensor);
				ErrorList.Add(error);

				//Счетчик порождаемых объектов проверки
				CountErrorObject++;
			}
		}


	}
}
