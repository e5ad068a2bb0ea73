using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс <see cref="EvosApplicationTypeToNameConverter"/> реализует метод преобразования
/// для <see cref="ApplicationTypeEnum"/>.
/// </summary>
public static class EvosApplicationTypeToNameConverter
{
	/// <summary>
	/// Метод трансформирует <see cref="ApplicationTypeEnum"/> в строковый вид.
	/// </summary>
	/// <param name="applicationType">Тип приложения.</param>
	/// <returns>Строковый вид типа приложения.</returns>
	public static string ToName(ApplicationTypeEnum applicationType)
	{
		// Application types without a case give an empty string, which the catalog path builder
		// then skips as a segment.
		return applicationType switch
		{
			ApplicationTypeEnum.Pipe => LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.PipeApplication),
			ApplicationTypeEnum.Cable => LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.CableApplication),
			ApplicationTypeEnum.Hvac => LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.HvacApplication),
			ApplicationTypeEnum.CableChannel => LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.CableChannelApplication),
			ApplicationTypeEnum.Shaft => LocalizationManager.Localize<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.ShaftApplication),
			_ => string.Empty,
		};
	}
}
