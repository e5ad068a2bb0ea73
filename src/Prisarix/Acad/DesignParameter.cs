/*
 * Holds a calculated value together with an optional user correction and decides which one counts.
 * Value returns UserValue while IsUserValue is set, and DesignValue otherwise. The string views
 * round to ValueRound decimal places, or leave the value unrounded when ValueRound is negative.
 * CopyFrom transfers all four stored values from another instance.
 */
using Prisarix.Acad.Localization;
using Prisarix.Utils;
using System.ComponentModel;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.Literal;
using Prisarix.Reflection;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Kit.Reflection;
using System;

namespace Prisarix.Acad
{
	/// <summary>
	/// Данные параметра
	/// </summary>
	[UgoType(Text = CadToolwareLocalizationDictionary.РасчетныйПараметер)]
	public class DesignParameter
	{
		/// <summary>
		/// -1 means no rounding; a value from 0 to 15 is the digit count passed to Math.Round, and
		/// anything above 15 makes Math.Round throw.
		/// </summary>
		public int ValueRound { get; set; } = -1;

		public DesignParameter()
		{
		}

		public DesignParameter(int roundValue)
		{
			ValueRound = roundValue;
		}

		/// <summary>
		/// Расчетное или пользовательское значение
		/// </summary>
		public double Value
		{
			get
			{
				// With DesignValue 3.7 and UserValue 4, this returns 4 while IsUserValue is true
				// and 3.7 once it is cleared; UserValue is kept either way.
				return IsUserValue ? UserValue : DesignValue;
			}
		}

		/// <summary>
		/// Расчетное или пользовательское значение
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.Величина)]
		public string ValuePrp
		{
			get
			{
				if (ValueRound < 0)
				{
					return DoubleParser.ToString(Value, null);
				}
				// With ValueRound 2, a Value of 3.14159 is shown as 3.14.
				return DoubleParser.ToString(Math.Round(Value, ValueRound), null);
			}
		}

		/// <summary>
		/// Расчетное значение
		/// </summary>
		[UgoProperty]
		public double DesignValue { get; set; }

		/// <summary>
		/// Расчетное значение
		/// </summary>
		[Property(Text = CadToolwareLocalizationDictionary.РасчетноеЗначение, ReadOnly = true)]
		public string DesignValuePrp
		{
			get
			{
				if (ValueRound < 0)
				{
					return DoubleParser.ToString(DesignValue, null);
				}
				// Always shows the calculated value, even while a user correction is active.
				return DoubleParser.ToString(Math.Round(DesignValue, ValueRound), null);
			}

		}

		/// <summary>
		/// Значение введеное пользователем
		/// </summary>
		[UgoProperty]
		[Property(Text = CadToolwareLocalizationDictionary.КорректноеЗначение)]
		public double UserValue { get; set; }

		/// <summary>
		/// Учитывать ли значение введеное пользователем
		/// </summary>
		[UgoProperty]
		[Property(Text = CadToolwareLocalizationDictionary.КорректироватьЗначение)]
		public bool IsUserValue { get; set; }

		public override string ToString()
		{
			if (ValueRound < 0)
			{
				return DoubleParser.ToString(Value, null);
			}
			// Same formatting as ValuePrp, so the text form matches the displayed value.
			return DoubleParser.ToString(Math.Round(Value, ValueRound), null);
		}

		public void CopyFrom(DesignParameter value)
		{
			// Reads every member of value, so a null argument throws before anything is copied.
			DesignValue = value.DesignValue;
			UserValue = value.UserValue;
			IsUserValue = value.IsUserValue;
			ValueRound = value.ValueRound;
		}
	}
}
