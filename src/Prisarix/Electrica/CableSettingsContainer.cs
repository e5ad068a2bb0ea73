/*
 * Stores the extra cable lengths added per equipment kind, the reserve coefficients and the
 * rounding steps as a serializable container. Every setter drops negative values, so a property
 * keeps its last non-negative value. Zero is accepted. SetDefaultValues writes a fixed set of
 * constants back through those same setters. Among the getters, only ReserveCabelLengthCoeff
 * clamps a negative stored value to zero, and all the others return their field as is.
 */
using System;
using Prisarix.CAE;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
	#region Структура - "Настройки кабелей"

	[Serializable]
	public class CableSettingsContainer
	{
		/// <summary>
		/// Initial values for a new instance. Because the class is [Serializable], runtime
		/// serialization stores these private fields rather than the properties, so the setters'
		/// negative checks do not run when an instance is deserialized.
		/// </summary>
		private double _addLengthPowerTransformer = 0.5;
		private double _addLengthShell = 1.5;
		private double _addLengthTE = 0.3;
		private double _addLengthEmDevice = 0.2;
		private double _addLengthLighting = 0.2;
		private double _addLengthBox = 0.3;
		private double _addLengthPost = 0.2;
		private double _addLengthSingleBox = 0.3;
		private double _addLengthFreqTransformer = 0.5;
		private double _reserveCabelLength = 5;
		private double _reserveCableLengthToSpecCoef;

		/// <summary>
		/// Округление для силовых кабелей 
		/// </summary>
		private double _roundPowerSupCables = 1;
		/// <summary>
		/// Округление для контрольных кабелей 
		/// </summary>
		private double _roundControlCables = 1;

		/// <summary>
		/// Restores the constants by assigning through the property setters, so the negative check
		/// applies. All the constants are zero or positive, so every assignment takes effect and
		/// overwrites whatever the user had entered.
		/// </summary>
		public void SetDefaultValues()
		{
			AddLengthPowerTransformer = 0.5;
			AddLengthShell = 1.5;
			AddLengthTE = 0.3;
			AddLengthEmDevice = 0.2;
			AddLengthLighting = 0.2;
			AddLengthBox = 0.5;
			AddLengthPost = 0.2;
			AddLengthSingleBox = 0.3;
			AddLengthFreqTransformer = 0.5;

			//Добавки на запас и округление
			ReserveCabelLengthCoeff = 5;
			// Zero passes the setter because its check is strictly value < 0, so this assignment
			// resets any earlier positive coefficient.
			ReserveCableLengthToSpecCoef = 0;
			RoundPowerSupCables = 1;
			RoundControlCables = 1;
		}

		[PropertyOrder(100)]
		[Property(Text = ElectricaCalcLocalizationDictionary.СиловойТрансформатор_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthPowerTransformer
		{
			get => _addLengthPowerTransformer;
			set
			{
				// A negative input such as -0.1 is dropped and 0.5 stays. This same guard is
				// repeated in each setter of the class.
				if (value < 0)
				{
					return;
				}
				_addLengthPowerTransformer = value;
			}
		}

		[PropertyOrder(102)]
		[Property(Text = ElectricaCalcLocalizationDictionary.РаспределительныеУстройства_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthShell
		{
			get => _addLengthShell;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthShell = value;
			}
		}

		[PropertyOrder(107)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ТехнологическоеОборудование_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthTE
		{
			get => _addLengthTE;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthTE = value;
			}
		}

		[PropertyOrder(109)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ЭлектроустановочныеИзделия_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthEmDevice
		{
			get => _addLengthEmDevice;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthEmDevice = value;
			}
		}

		[PropertyOrder(108)]
		[Property(Text = ElectricaCalcLocalizationDictionary.Светильники_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthLighting
		{
			get => _addLengthLighting;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthLighting = value;
			}
		}

		[PropertyOrder(103)]
		[Property(Text = ElectricaCalcLocalizationDictionary.Ящики_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthBox
		{
			get => _addLengthBox;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthBox = value;
			}
		}

		[PropertyOrder(110)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ПостыУправления_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthPost
		{
			get => _addLengthPost;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthPost = value;
			}
		}

		[PropertyOrder(106)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ОтдельностоящиеКоммутационныеАппараты_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthSingleBox
		{
			get => _addLengthSingleBox;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthSingleBox = value;
			}
		}

		[PropertyOrder(105)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ЧастотныеПреобразователи_М, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаРазделкуКабеля)]
		public double AddLengthFreqTransformer
		{
			get => _addLengthFreqTransformer;
			set
			{
				if (value < 0)
				{
					return;
				}
				_addLengthFreqTransformer = value;
			}
		}

		[PropertyOrder(200)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ЗапасКабеляНаУкладку___, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаЗапас)]
		public double ReserveCabelLengthCoeff
		{
			// This is the one getter here that clamps, so a negative field reads as 0. The
			// neighbouring getters return their fields directly.
			get
			{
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
					return;
				}
				_reserveCabelLength = value;
			}
		}

		[PropertyOrder(201)]
		[Property(Text = ElectricaCalcLocalizationDictionary.ЗапасКабеляВСпецификации___, Category = ElectricaCalcLocalizationDictionary.ДобавочныеДлиныНаЗапас)]
		public double ReserveCableLengthToSpecCoef
		{
			// There is no clamp on read, unlike ReserveCabelLengthCoeff. Non-negativity relies
			// only on the setter and the initial value of 0.
			get => _reserveCableLengthToSpecCoef;
			set
			{
				if (value < 0)
				{
					return;
				}
				_reserveCableLengthToSpecCoef = value;
			}
		}

		[PropertyOrder(201)]
		[Property(Text = ElectricaCalcLocalizationDictionary.СиловыеКабели_М, Category = ElectricaCalcLocalizationDictionary.ОкруглениеДлинУчастковКабелей)]
		public double RoundPowerSupCables
		{
			// The rounding step for power and supply cables starts at 1 and is restored to 1 by
			// SetDefaultValues.
			get => _roundPowerSupCables;
			set
			{
				if (value < 0)
				{
					return;
				}
				_roundPowerSupCables = value;
			}
		}

		[PropertyOrder(204)]
		[Property(Text = ElectricaCalcLocalizationDictionary.КонтрольныеКабели_М, Category = ElectricaCalcLocalizationDictionary.ОкруглениеДлинУчастковКабелей)]
		public double RoundControlCables
		{
			get => _roundControlCables;
			set
			{
				if (value < 0)
				{
					return;
				}
				_roundControlCables = value;
			}
		}
	}

	#endregion
}
