/*
 * Walks every profile of every ScsBaseCross and reports the cross when a profile holds more plints
 * than its MaxModules allows. Each profile adds exactly one count, either success or error, so the
 * totals equal the number of profiles checked.
 */
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем количество подключения в профиле
/// Если кол-во плинтов в профиле > чем подключено
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckModuleCount13 : ScsBaseCheck
{
	/// <summary>Создает экземпляр класса <see cref="CheckModuleCount13"/>.</summary>
	public CheckModuleCount13(Acad.IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.ПревышениеКол_ваПлинтовВПрофилеКросса.GetLocalizedString();
		NameOfCheck = ScsCoreLocalizationDictionary.Кол_воПлинтовВПрофилеКроссаБольшеДопустимого.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		foreach (var cross in AcadNet.GetNodes<ScsBaseCross>())
		{
			foreach (var profile in cross.ProfileList)
			{
				// Only strictly more plints fails. With MaxModules 4, a profile with 4 plints
				// passes and one with 5 fails.
				if (profile.MaxModules < profile.PlintList.Count)
				{
					CaeCheckErrorObj errorObj =
						new CaeCheckErrorObj(string.Format(
							ScsCoreLocalizationDictionary.ВКросс__0__КПрофайлу__1__ПодключеноБольшеПлинтовЧемВозможно
								.GetLocalizedString(),
							cross.Label, profile.DescriptionName));
					// The error is attached to the cross, not to the profile, so the offending
					// profile is identified only by its DescriptionName in the message text.
					errorObj.AddErrorObj(cross);
					ErrorList.Add(errorObj);
					CountErrorObject++;
				}
				else
				{
					CountSuccObject++;
				}
			}
		}
	}
}
