/*
 * Gathers the profiles of all ScsBaseCross nodes into one flat list. A profile is flagged when
 * IsSpec is set and its UsingModule has a DbId of -1. Every other profile counts as a success, so
 * each profile adds exactly one count.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем профиля для соответствующих модулей в кроссе используемый и монтажные профили.
/// Если есть доб. монтажный профиль, то необходимо установить используемый плинт
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckProfileUsingModule05 : ScsBaseCheck
{
	public CheckProfileUsingModule05(Acad.IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.УстановкаИспользуемогоПлинта.GetLocalizedString();
		NameOfCheck = ScsCoreLocalizationDictionary.ПроверкаУстановкиИспользуемогоПлинтаВПрофилеКросса.GetLocalizedString();
	}

	protected override void Check()
	{
		foreach (var item in GetAllProfiles())
		{
			// Both conditions are required. A profile whose UsingModule has DbId -1 but whose
			// IsSpec is false is counted as a success.
			if (item.UsingModule.DbId == -1 && item.IsSpec)
			{
				var errorObj =
					new CaeCheckErrorObj(
						string.Format(
							ScsCoreLocalizationDictionary.МонтажныйПрофиль__0__ВКроссе__1__НеСуществуетВБазеДанных
								.GetLocalizedString(),
							item.TitleName, item.ParentObject.TitleName));
				// The error is attached to the profile's ParentObject, and both titles are used in
				// the message.
				errorObj.AddErrorObj(item.ParentObject);
				ErrorList.Add(errorObj);
				CountErrorObject++;
			}
			else
			{
				CountSuccObject++;
			}
		}
	}


	/// <summary>
	/// Builds a new list on each call, keeping the order in which GetNodes returns the crosses and
	/// each cross's ProfileList.
	/// </summary>
	private List<ScsPhoneProfile> GetAllProfiles()
	{
		var returnPhoneProfileList = new List<ScsPhoneProfile>();
		foreach (var item in AcadNet.GetNodes<ScsBaseCross>())
		{
			returnPhoneProfileList.AddRange(item.ProfileList);
		}

		return returnPhoneProfileList;
	}
}
