/*
 * Holds cable settings for a property grid: the supply mode for cables entering switchboards, the
 * connection place mode, reserve-length coefficients and rounding steps for each cable kind. Every
 * numeric property follows one rule. A negative assignment is silently dropped, and a getter
 * returns zero for any negative stored value. SwitchSupplyMode is the only property with a side
 * effect: each assignment is also pushed to a service that is resolved from the platform the first
 * time it is needed and then cached.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
	public sealed class CabelProperties
	{
		[PropertyOrder(100)]
		[Property(Text = WireCommonLocalizationDictionary.Правила_ЗаходаВШиты___,
			Category = WireCommonLocalizationDictionary.Разное)]
		public ElSwitchCableSupplyMode SwitchSupplyMode
		{
			get => _switchCableSupplyMode;
			set
			{
				_switchCableSupplyMode = value;
				// The field is stored first, and then the value is forwarded. On the first
				// assignment this line triggers the lazy resolution below, so even a value equal
				// to the current one still reaches the service.
				SwitchCableSupplyModeService.SwitchSupplyMode = value;
			}
		}

		/// <summary>
		/// The ??= resolves the service only while the cached field is null, and every later
		/// assignment reuses it. The SwitchSupplyMode getter reads only the local field, so reading
		/// the mode never resolves the service.
		/// </summary>
		private IElSwitchCableSupplyModeService SwitchCableSupplyModeService => _switchCableSupplyModeService ??=
			CwPlatform.ResolveNotNull<IElSwitchCableSupplyModeService>();

		[PropertyOrder(101)]
		[Property(Text = WireCommonLocalizationDictionary.Место_ПодключенияСлаботочныхКабелей_КПассивнойСети___,
			Category = WireCommonLocalizationDictionary.Разное)]
		public ElCasePointLayerMode CasePointLayerMode { get; set; }

		[PropertyOrder(200)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ЗапасКабеляНаУкладку___, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаЗапас)]
		public double ReserveCabelLengthCoeff
		{
			get
			{
				// Clamps on read: a stored -2 would be returned as 0, and 5 is returned unchanged.
				// The same pattern repeats in every numeric property below.
				if (_reserveCabelLength < 0)
				{
					return 0;
				}
				return _reserveCabelLength;
			}
			set
			{
				if (value < 0)
				{
					// A negative value is ignored rather than rejected with an exception.
					// Assigning -1 keeps the previous value, for example the initial 5, while 0 is
					// accepted.
					return;
				}
				_reserveCabelLength = value;
			}
		}

		[PropertyOrder(201)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ЗапасКабеляВСпецификации___, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаЗапас)]
		public double ReserveCableLengthToSpecCoef
		{
			get
			{
				if (_reserveCableLengthToSpecCoef < 0)
				{
					return 0;
				}
				return _reserveCableLengthToSpecCoef;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				_reserveCableLengthToSpecCoef = value;
			}
		}

		[PropertyOrder(202)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ПитающиеКабели_М, Category = ElectricaCalcLocalizationDictionary.ОкруглениеДлинУчастковКабелей)]
		public double RoundPowerCables
		{
			get
			{
				if (_roundPowerCables < 0)
				{
					return 0;
				}
				return _roundPowerCables;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				_roundPowerCables = value;
			}
		}

		[PropertyOrder(203)]
		[Property(Text = ElectricaCalcLocalizationDictionary.РаспределительныеКабели_М, Category = ElectricaCalcLocalizationDictionary.ОкруглениеДлинУчастковКабелей)]
		public double RoundDistributionCables
		{
			get
			{
				if (_roundDistributionCables < 0)
				{
					return 0;
				}
				return _roundDistributionCables;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				_roundDistributionCables = value;
			}
		}

		[PropertyOrder(204)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ГрупповыеКабели_М, Category = ElectricaCalcLocalizationDictionary.ОкруглениеДлинУчастковКабелей)]
		public double RoundGroupCables
		{
			get
			{
				if (_roundGroupCables < 0)
				{
					return 0;
				}
				return _roundGroupCables;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				_roundGroupCables = value;
			}
		}

		[PropertyOrder(205)]
		[Property(Text = ElectricaCalcLocalizationDictionary.КонтрольныеКабели_М, Category = ElectricaCalcLocalizationDictionary.ОкруглениеДлинУчастковКабелей)]
		public double RoundControlCables
		{
			get
			{
				if (_roundControlCables < 0)
				{
					return 0;
				}
				return _roundControlCables;
			}
			set
			{
				if (value < 0)
				{
					return;
				}
				_roundControlCables = value;
			}
		}

		private double _reserveCableLengthToSpecCoef;
		/// <summary>
		/// Starting values for a new instance: the laying reserve starts at 5, and the
		/// specification reserve stays at the double default of 0.
		/// </summary>
		private double _reserveCabelLength = 5;

		//  Округления
		private double _roundPowerCables = 5;
		/// <summary>
		/// Default rounding steps: power 5, distribution 1, group 0.1, control 1. The property
		/// getters and setters read and write these fields.
		/// </summary>
		private double _roundDistributionCables = 1;
		private double _roundGroupCables = 0.1;
		private double _roundControlCables = 1;
		private IElSwitchCableSupplyModeService _switchCableSupplyModeService;
		/// <summary>
		/// Starts at the enum's default value. The service learns the mode only when the setter
		/// runs, so it is not told about this initial value.
		/// </summary>
		private ElSwitchCableSupplyMode _switchCableSupplyMode;
	}
}
