/*
 * Maps a device object to a short letter code taken from the project's multi-letter settings.
 * GetMultiLetterCode tests the device against a fixed sequence of interface types, and the
 * earliest matching test picks the settings property to return. Some device kinds are refined
 * further by a type enum on their Db object, either inline or through private helpers that receive
 * the same settings object. The settings are fetched from the injected service on each call, and
 * the class holds no other state. A guard annunciator or notifier whose subtype is not mapped
 * falls through to the later tests. Any other unmatched case yields an empty string.
 */
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils;

namespace Prisarix.OPS
{
	[Component]
	public sealed class OpsMultiLetterProvider : IOpsMultiLetterProvider
	{
		private readonly IOpsProjectSettingsService _opsProjectSettingsService;

		public OpsMultiLetterProvider(IOpsProjectSettingsService opsProjectSettingsService)
		{
			// Rejecting null here means every later call can dereference the service without a
			// check.
			Guard.ThrowIf.Argument.IsNull(opsProjectSettingsService, nameof(opsProjectSettingsService));

			_opsProjectSettingsService = opsProjectSettingsService;
		}

		public string GetMultiLetterCode(IMultiLetterCodeProvider device)
		{
			// Settings are read on every call rather than cached, so a changed settings container
			// is picked up on the next call. A null container or null settings both give null, and
			// the guard below turns that into an exception, so missing settings never produce an
			// empty code.
			var code = _opsProjectSettingsService.ProjectSettingContainer?.MultiLetterSettings;
			Guard.ThrowIf.Variable.IsNull(code);

			// The order of these tests matters when a device implements more than one tested
			// interface, because the earliest match wins. Both linear sender and linear complex
			// devices share the sender code.
			if (device is IOpsLinearSensorSender or IOpsLinearFpsComplex)
			{
				return code.OpsLinearSensorSender;
			}

			if (device is IOpsLinearSensorReceiver)
			{
				return code.OpsLinearSensorReceiver;
			}

			if (device is IOpsControlDevice)
			{
				return code.Ppk;
			}

			if (device is IOpsShell)
			{
				return code.Shell;
			}

			// Tested after IOpsShell, so a device implementing both interfaces gets Shell rather
			// than Shell19.
			if (device is IScsShellDistr)
			{
				return code.Shell19;
			}

			if (device is IOpsController opsController)
			{
				return GetControllerCode(opsController, code);
			}

			if (device is IOpsShortCircuitProtectionDevice)
			{
				return code.ShortCircuitProtection;
			}

			if (device is IOpsReservePowerSupply)
			{
				return code.Rip;
			}

			if (device is IOpsControlAndOperationDevice)
			{
				return code.ControlAndOperationDevice;
			}

			if (device is IOpsFirePointSensor firePointSensor)
			{
				return GetFireCode(firePointSensor, code);
			}

			if (device is IOpsSecurityCamera)
			{
				return code.SecurityCamera;
			}

			if (device is IOpsVideoDevice videoDevice)
			{
				return GetVideoDeviceCode(videoDevice, code);
			}

			if (device is IOpsExecutiveDevice executiveDevice)
			{
				return GetExecutiveDeviceCode(executiveDevice, code);
			}

			if (device is IOpsSystemControlAccessDevice systemCAControlAccessDevice)
			{
				return GetAccessDeviceCode(systemCAControlAccessDevice, code);
			}

			// Each annunciator type maps to its own code. If the type is not listed, the block
			// exits without returning and the checks below still run, so such a device can still
			// match a later interface or end with an empty string.
			if (device is IOpsGuardAnnunciator guardAnnunciator)
			{
				var annunciator = guardAnnunciator;
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Electrocontact)
				{
					return code.GuardElectrocontact;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Magnet)
				{
					return code.GuardMagnet;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Piezoelectric)
				{
					return code.GuardPiezoelectric;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Сapacitive)
				{
					return code.GuardCapacitive;
				}
				
				// Both vibration sensor variants share the single GuardAlarm code.
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.VibrationAlarmSensorRoller
				|| annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.VibrationAlarmSensorSynthetic)
				{
					return code.GuardAlarm;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Ohmic)
				{
					return code.GuardOhmic;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Sound)
				{
					return code.GuardSound;
				}
				
				// Incline maps to the GuardEndWay property; the names differ, and the mapping is
				// exactly as written.
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.Incline)
				{
					return code.GuardEndWay;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.OPVolumeSensor)
				{
					return code.GuardOptoelectronicPassiveVolumetric;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.OPSuperficialSensor)
				{
					return code.GuardOptoelectronicPassiveSuperficial;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.OPLinearSensor)
				{
					return code.GuardOptoelectronicPassiveLinear;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.CombinedSensor)
				{
					return code.GuardCombined;
				}
				
				if (annunciator.Db.AnnunciatorType == OpsGuardAnnunciatorEnum.AlarmHand)
				{
					return code.GuardAlarmHand;
				}
			}

			// The code is chosen in two steps: first by system type (Fire or Security), then by
			// notifier kind. Any other system type, or a kind not covered by the switch, leaves
			// this block without returning, and the remaining checks continue.
			if (device is IOpsNotifier)
			{
				// The preceding type test guarantees the cast succeeds, which is why the
				// null-forgiving operator is used.
				var notifier = device as IOpsNotifier;
				if (notifier!.Db.NotifierSystemType == OpsNotifierSystemTypeEnum.Fire)
				{
					switch (notifier.Db.NotifierType)
					{
						case OpsNotifierTypeEnum.Light:
							return code.NotifierFireLight;
						case OpsNotifierTypeEnum.Sound:
							return code.NotifierFireSound;
						case OpsNotifierTypeEnum.Voice:
							return code.NotifierFireVoice;
						case OpsNotifierTypeEnum.Combined:
							return code.NotifierFireCombined;
						case OpsNotifierTypeEnum.Pointer:
							return code.NotifierFirePointer;
					}
				}
				else if (notifier.Db.NotifierSystemType == OpsNotifierSystemTypeEnum.Security)
				{
					switch (notifier.Db.NotifierType)
					{
						case OpsNotifierTypeEnum.Light:
							return code.NotifierGuardLight;
						case OpsNotifierTypeEnum.Sound:
							return code.NotifierGuardSound;
						case OpsNotifierTypeEnum.Voice:
							return code.NotifierGuardVoice;
						case OpsNotifierTypeEnum.Combined:
							return code.NotifierGuardCombined;
						case OpsNotifierTypeEnum.Pointer:
							return code.NotifierGuardPointer;
					}
				}
			}

			// The remaining tests map an interface straight to one code, with no subtype
			// refinement.
			if (device is IOpsOptoelectronicActiveTwoBlockSender)
			{
				return code.OptoelectronicSender;
			}

			if (device is IOpsOptoelectronicActiveTwoBlockReceiver)
			{
				return code.OptoelectronicReceiver;
			}

			if (device is IOpsRadioTwoBlockSender)
			{
				return code.RadioSender;
			}

			if (device is IOpsBusEndDevice)
			{
				return code.BusEndDevice;
			}

			if (device is IOpsBox)
			{
				return code.BoxDevice;
			}

			// Reached when nothing above matched, including annunciators and notifiers with
			// unmapped subtypes.
			return string.Empty;
		}

		/// <summary>
		/// Only the AccessController type gets its own code; every other controller type, including
		/// unlisted ones, gets the general Controller code.
		/// </summary>
		private string GetControllerCode(IOpsController device, OpsMultiLetterSettings code)
		{
			if (device.Db.DbControllerType == OpsControllerTypeEnum.AccessController)
			{
				return code.AccessController;
			}

			return code.Controller;
		}

		private string GetVideoDeviceCode(IOpsVideoDevice videoDevice, OpsMultiLetterSettings code)
		{
			// Other and any unlisted value both give an empty string. Because GetMultiLetterCode
			// returns this result directly, a video device never reaches the later interface
			// tests, unlike an unmapped annunciator.
			switch (videoDevice.Db.VideoDeviceType)
			{
				case OpsVideoDeviceTypeEnum.Splitter:
					return code.VideoDeviceSplitter;
				case OpsVideoDeviceTypeEnum.Quadrator:
					return code.VideoDeviceQuadrator;
				case OpsVideoDeviceTypeEnum.Mux:
					return code.VideoDeviceMux;
				case OpsVideoDeviceTypeEnum.Commutator:
					return code.VideoDeviceCommutator;
				case OpsVideoDeviceTypeEnum.Other:
					return string.Empty;
				default:
					return string.Empty;
			}
		}

		private string GetExecutiveDeviceCode(IOpsExecutiveDevice exDev, OpsMultiLetterSettings code)
		{
			// Ten executive device types map one-to-one to settings properties. An unlisted type
			// gives an empty string, which is returned straight to the caller without trying later
			// tests.
			switch (exDev.Db.ExecDevType)
			{
				case OpsExecutiveDeviceTypeEnum.Turnstile:
					return code.ExDevTurnstile;
				case OpsExecutiveDeviceTypeEnum.Barrier:
					return code.ExDevBarrier;
				case OpsExecutiveDeviceTypeEnum.ElectricalLock:
					return code.ExDevElectricalLock;
				case OpsExecutiveDeviceTypeEnum.DoorCloser:
					return code.ExDevDoorCloser;
				case OpsExecutiveDeviceTypeEnum.LiftSinkingDevice:
					return code.ExDevLiftSinkingDevice;
				case OpsExecutiveDeviceTypeEnum.WaterOrGasSupplyDevice:
					return code.ExDevWaterOrGasSupplyDevice;
				case OpsExecutiveDeviceTypeEnum.Valve:
					return code.ExDevValve;
				case OpsExecutiveDeviceTypeEnum.ValveFireStop:
					return code.ExDevValveFireStop;
				case OpsExecutiveDeviceTypeEnum.ValveBack:
					return code.ExDevValveBack;
				case OpsExecutiveDeviceTypeEnum.Drive:
					return code.ExDevDrive;
				default:
					return string.Empty;
			}
		}

		private string GetAccessDeviceCode(IOpsSystemControlAccessDevice accessDev, OpsMultiLetterSettings code)
		{
			// A plain Reader is treated as the inbound reader and gets AccessReaderIn. ReaderOut
			// and ButtonOut have their own codes, and any other type gives an empty string.
			switch (accessDev.Db.DbScaType)
			{
				case OpsScaTypeEnum.Reader:
					return code.AccessReaderIn;
				case OpsScaTypeEnum.ReaderOut:
					return code.AccessReaderOut;
				case OpsScaTypeEnum.ButtonOut:
					return code.AccessButtonOut;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Compares the sensor type against six known values in turn. An unmatched type gives an
		/// empty string that GetMultiLetterCode returns as is, so a fire point sensor is never
		/// checked against the later interfaces.
		/// </summary>
		private string GetFireCode(IOpsFirePointSensor sensor, OpsMultiLetterSettings code)
		{
			if (sensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.SmokeSensor)
			{
				return code.SmokeSensor;
			}

			if (sensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.FlameSensor)
			{
				return code.FlameSensor;
			}

			if (sensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.HandSensor)
			{
				return code.HandSensor;
			}

			if (sensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.DistanceStartButton)
			{
				return code.DistanceStartButton;
			}

			if (sensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.ThermalSensor)
			{
				return code.ThermalSensor;
			}

			if (sensor.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.GasSensor)
			{
				return code.GasSensor;
			}

			return string.Empty;
		}
	}
}
