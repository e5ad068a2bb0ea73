using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.GostTable;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.OPS.Impl.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices;

/// <summary>
/// Уровни звука оповещателя на среднегеометрических частотах октав.
/// </summary>
public sealed class OpsNotifierFrequencyLevels : IOpsNotifierFrequencyLevels {
	readonly IOpsNotifier _notifier;
	readonly IOpsFrequencyCorrectionProvider _frequencyCorrectionProvider;

	/// <summary>
	/// Инициализирует новый экземпляр класса <see cref="OpsNotifierFrequencyLevels" />.
	/// </summary>
	/// <param name="notifier">Оповещатель.</param>
	/// <param name="frequencyCorrectionProvider">Поставщик корректированного уровня акустической мощности от средней частоты октавы.</param>
	/// <exception cref="ArgumentNullException">notifier</exception>
	public OpsNotifierFrequencyLevels(IOpsNotifier notifier, IOpsFrequencyCorrectionProvider frequencyCorrectionProvider)
	{
		Guard.ThrowIf.Argument.IsNull(notifier);
		Guard.ThrowIf.Argument.IsNull(frequencyCorrectionProvider);

		_notifier = notifier;
		_frequencyCorrectionProvider = frequencyCorrectionProvider;
	}

	/// <summary>
	/// Null when the notifier has no Db record. Null is not VOICE, so such a notifier gets a zero
	/// correction.
	/// </summary>
	public OpsNotifierTypeEnum? NotifierType => _notifier.Db?.NotifierType;

	/// <summary>
	/// Получает суммарный уровень звука на среднегеометрической частоте октавы 500 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_SUM500__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_SUM500__DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(207)]
	public double SoundSum500 => _notifier.SoundSumVolume(SoundFrequency.Frequency_500);

	/// <summary>
	/// Получает суммарный уровень звука на среднегеометрической частоте октавы 2000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_SUM2000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_SUM500__DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(209)]
	public double SoundSum2000 => _notifier.SoundSumVolume(SoundFrequency.Frequency_2000);

	/// <summary>
	/// Получает суммарный уровень звука на среднегеометрической частоте октавы 4000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_SUM4000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_SUM500__DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(210)]
	public double SoundSum4000 => _notifier.SoundSumVolume(SoundFrequency.Frequency_4000);

	/// <summary>
	/// Получает максимальный уровень звука на среднегеометрической частоте октавы 500 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_MAX500__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_MAX_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(211)]
	public double SoundMax500 => GetSoundMax(SoundFrequency.Frequency_500);

	/// <summary>
	/// Получает максимальный уровень звука на среднегеометрической частоте октавы 2000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_MAX2000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_MAX_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(213)]
	public double SoundMax2000 => GetSoundMax(SoundFrequency.Frequency_2000);

	/// <summary>
	/// Получает максимальный уровень звука на среднегеометрической частоте октавы 4000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_MAX4000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_MAX_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(214)]
	public double SoundMax4000 => GetSoundMax(SoundFrequency.Frequency_4000);

	/// <summary>
	/// Получает уровень звука на расстоянии 3 метра на среднегеометрической частоте октавы 500 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS500__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(215)]
	public double SoundAt3Meters500 => GetSoundAt3Meters(SoundFrequency.Frequency_500);

	/// <summary>
	/// Получает уровень звука на расстоянии 3 метра на среднегеометрической частоте октавы 2000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS2000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(217)]
	public double SoundAt3Meters2000 => GetSoundAt3Meters(SoundFrequency.Frequency_2000);

	/// <summary>
	/// Получает уровень звука на расстоянии 3 метра на среднегеометрической частоте октавы 4000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS4000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(218)]
	public double SoundAt3Meters4000 => GetSoundAt3Meters(SoundFrequency.Frequency_4000);

	/// <summary>
	/// Получает эквивалентный уровень звука на среднегеометрической частоте октавы 500 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_L500__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(220)]
	public double SoundL500 => GetSoundL(SoundFrequency.Frequency_500);

	/// <summary>
	/// Получает эквивалентный уровень звука на среднегеометрической частоте октавы 2000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_L2000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(222)]
	public double SoundL2000 => GetSoundL(SoundFrequency.Frequency_2000);

	/// <summary>
	/// Получает эквивалентный уровень звука на среднегеометрической частоте октавы 4000 Гц.
	/// </summary>
	/// <value>
	/// Уровень звука.
	/// </value>
	[Property(Text = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_L4000__NAME,
		Category = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
		Description = ObjectLibOpsLocalizationDictionary.OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
		ReadOnly = true)]
	[DynamicPropertyFilter(typeof(FrequencyLevelsOfVoiceNotifier))]
	[PropertyOrder(223)]
	public double SoundL4000 => GetSoundL(SoundFrequency.Frequency_4000);

	/// <summary>
	/// Gets the sound at 3 Meters.
	/// </summary>
	/// <param name="frequency">The frequency of sound for the specified level.</param>
	/// <returns>Sound level in decibels.</returns>
	public double GetSoundAt3Meters(SoundFrequency frequency)
	{
		// The correction is passed into Sound3mVolume rather than added to its result, unlike
		// GetSoundMax below.
		var correction = GetListenerCorrection(frequency);

		return _notifier.Sound3mVolume(frequency, correction);
	}

	/// <summary>
	/// Возвращает максимальное значение уровня звука для указанной средне-геометрической частоты октавы.
	/// </summary>
	/// <param name="frequency">Cреднегеометрическая частота октавы, Гц.</param>
	/// <returns>
	/// Максимальное значение уровня звука, дБ.
	/// </returns>
	public double GetSoundMax(SoundFrequency frequency)
	{
		// The correction is added straight onto the maximum level in decibels. For example, a
		// maximum of 85 dB with a correction of -3 gives 82 dB. For non-voice notifiers the
		// correction is 0, so the raw maximum is returned.
		var correction = GetListenerCorrection(frequency);

		return _notifier.SoundMaxVolume(frequency) + correction;
	}

	/// <summary>
	/// Gets the sound l.
	/// </summary>
	/// <param name="frequency">The frequency of sound for the specified level.</param>
	/// <returns>Sound level in decibels.</returns>
	public double GetSoundL(SoundFrequency frequency)
	{
		// The length argument is read from the notifier at call time, so changing LSegmentLength
		// changes this value on the next read.
		var correction = GetListenerCorrection(frequency);

		return _notifier.SoundLVolume(_notifier.LSegmentLength, frequency, correction);
	}

	/// <summary>
	/// Only voice notifiers get a frequency correction from the provider. Every other kind,
	/// including a notifier with an unknown kind, gets 0 dB, so their levels are the uncorrected
	/// ones.
	/// </summary>
	double GetListenerCorrection(SoundFrequency frequency)
	{
		// Because the comparison is made against the nullable kind, a missing Db record also takes
		// this branch instead of throwing.
		if (NotifierType != OpsNotifierTypeEnum.VOICE)
		{
			return 0;
		}

		return _frequencyCorrectionProvider.GetCorrection(frequency);
	}
}
