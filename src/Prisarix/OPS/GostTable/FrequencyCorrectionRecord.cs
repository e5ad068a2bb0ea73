using System;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Localization.OpsCoreLocalizationDictionary;
using Prisarix.Reflection;

namespace Prisarix.OPS.GostTable
{
	/// <summary>
	///     Запись о поправках частот
	/// </summary>
	public sealed class FrequencyCorrectionRecord
	{
		/// <summary>
		///     Поправка для частоты 250Hz, dB
		/// </summary>
		[ColumnInfo(Name = nameof(Hz250), Text = FrequencyCorrection250Hz, ColumnNumber = 0, Width = 1)]
		public double Hz250
		{
			get;
			set;
		} = -8.6;

		/// <summary>
		///     Поправка для частоты 500Hz, dB
		/// </summary>
		[ColumnInfo(Name = nameof(Hz500), Text = FrequencyCorrection500Hz, ColumnNumber = 1, Width = 1)]
		public double Hz500
		{
			get;
			set;
		} = -3.2;

		/// <summary>
		///     Поправка для частоты 1 kHz, dB
		/// </summary>
		[ColumnInfo(Name = nameof(Hz1000), Text = FrequencyCorrection1000Hz, ColumnNumber = 2, Width = 1)]
		public double Hz1000
		{
			get;
			set;
		}

		/// <summary>
		///     Поправка для частоты 2 kHz, dB
		/// </summary>
		[ColumnInfo(Name = nameof(Hz2000), Text = FrequencyCorrection2000Hz, ColumnNumber = 3, Width = 1)]
		public double Hz2000
		{
			get;
			set;
		} = 1.2;

		/// <summary>
		///     Поправка для частоты 4 kHz, dB
		/// </summary>
		[ColumnInfo(Name = nameof(Hz4000), Text = FrequencyCorrection4000Hz, ColumnNumber = 4, Width = 1)]
		public double Hz4000
		{
			get;
			set;
		} = 1;

		/// <summary>
		///     Поправка для частоты 8 kHz, dB
		/// </summary>
		[ColumnInfo(Name = nameof(Hz8000), Text = FrequencyCorrection8000Hz, ColumnNumber = 5, Width = 1)]
		public double Hz8000
		{
			get;
			set;
		} = -1.1;

		/// <summary>
		///     Вычислить значение для указанной частоты
		/// </summary>
		public double Get(SoundFrequency frequency)
		{
			// Only 500 Hz to 4 kHz are accepted; 250 Hz and 8 kHz have stored values but throw
			// here like any other frequency.
			return frequency switch
			{
				SoundFrequency.Hz500 => Hz500,
				SoundFrequency.Hz1000 => Hz1000,
				SoundFrequency.Hz2000 => Hz2000,
				SoundFrequency.Hz4000 => Hz4000,
				_ => throw new ArgumentOutOfRangeException(nameof(frequency), frequency,
				"No frequency correction for the frequency")
			};
		}
	}
}
