namespace Prisarix.ObjectLib.ESN.Db.Localization
{
	using System;
	using Prisarix.Platform.Localization;

	/// <summary>
	/// Категории свойств панелей и ограничителей перенапряжения в гриде базы данных. Тексты
	/// совпадают с одноимёнными категориями платформы, поэтому свойства попадают в те же группы.
	/// </summary>
	[LocalizationEnumAttribute("ЗначениеКатегории")]
	public enum ЗначениеКатегории : Int32
	{
		[DefaultLocalizeValue("Обозначение")]
		Обозначение,
		[DefaultLocalizeValue("Электрические")]
		Электрические,
		[DefaultLocalizeValue("Назначение")]
		Назначение,
		[DefaultLocalizeValue("Условия эксплуатации")]
		УсловияЭксплуатации,
		[DefaultLocalizeValue("Механические параметры")]
		МеханическиеПараметры,
		[DefaultLocalizeValue("Модульное")]
		Модульное,
		[DefaultLocalizeValue("Ассоциации")]
		Ассоциации,
		[DefaultLocalizeValue("Идентификация")]
		Идентификация,
	}
}
