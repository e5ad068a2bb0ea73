/*
 * Tests every cord attached to every port. A DbId of -1 is taken to mean the cord is missing from
 * the database. Counts are kept per cord, not per port, so one port with three cords adds three to
 * the totals.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем, существуют ли присоединенные кабели, в базе данных
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckPortCabel06 : ScsBaseCheck
{
	/// <summary>Инициализирует новый экземпляр класса <see cref="CheckPortCabel06"/>.</summary>
	public CheckPortCabel06(IAcadNet net) : base(net)
	{
		Text = WireCommonLocalizationDictionary.ПроверкаСуществованияКабеляВБазеДанных.GetLocalizedString();
		NameOfCheck = WireCommonLocalizationDictionary.ПроверкаПрисоединённогоКабеляВБазеДанных.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		foreach (var port in AcadNet.GetNodes<IScsPort>())
		{
			foreach (var item in port.UsingCords)
			{
				if (item.UsingCord.DbId != -1)
				{
					CountSuccObject++;
				}
				else
				{
					var errorObj =
						new CaeCheckErrorObj(
							string.Format(
								ScsCoreLocalizationDictionary
									.УПорта__0__ВРабочемМесте__1__ПрисоединенныйКабельНеСуществуетВБазеДанных
									.GetLocalizedString(),
								port.TitleName, GetName(port.MainOwner)));
					// The error is attached to the port's MainOwner, and GetName of that owner is
					// shown in the message next to the port title.
					errorObj.AddErrorObj(port.MainOwner);
					ErrorList.Add(errorObj);
					CountErrorObject++;
				}
			}
		}
	}
}
