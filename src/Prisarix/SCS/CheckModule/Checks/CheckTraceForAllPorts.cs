/*
 * For each port that has a Master, a CabelLength equal to -1 is reported as a port with no trace
 * to its panel. Ports without a Master are skipped and add no count. Every other port adds exactly
 * one success or one error.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверка наличия трассы для всех портов
/// Если такого нет - нужно выбрать трассу
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckTraceForAllPorts : ScsBaseCheck
{
	/// <summary>Создает экземпляр класса <see cref="CheckTraceForAllPorts"/>.</summary>
	public CheckTraceForAllPorts(IAcadNet net)
		: base(net)
	{
		Text = ScsCoreLocalizationDictionary.ПодключениеПортовКСтойкам_панелямТрассами.GetLocalizedString();
		NameOfCheck = WireCommonLocalizationDictionary.УПорта__0__НетТрассы.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		foreach (var port in AcadNet.GetNodes<IScsPort>())
		{
			if (port.Master == null)
				continue;
			// EqualsWithEpsilon is used instead of exact equality, so any value within its
			// tolerance of -1 also counts as missing.
			if (port.CabelLength.EqualsWithEpsilon(-1))
			{
				var errorObj = new CaeCheckErrorObj(string.Format(
					ScsCoreLocalizationDictionary.ПортНеПодключенКПанелиТрассой_Шкаф__0___Порт__1___проведитеТрассу__
						.GetLocalizedString(),
					GetName(port.MainOwner), port.TitleName));
				// The error targets the port's MainOwner, whose GetName appears in the message
				// together with the port title.
				errorObj.AddErrorObj(port.MainOwner);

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
