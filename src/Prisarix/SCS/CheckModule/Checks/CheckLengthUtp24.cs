/*
 * Flags each port whose attached cable length is outside the limits from IScsValueSettingService.
 * Ports with no cords are skipped. A port whose first cord is of the InBlock type is counted as
 * passed without any length test. The service is resolved once in the constructor and then read
 * for every port. Each broken limit adds its own error entry, and a port that stays within both
 * limits adds nothing to the success count.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Utils;
using Prisarix.Extensions;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;
using DbWires = Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем длину кабеля
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckLengthUtp24 : ScsBaseCheck
{
	private readonly IScsValueSettingService _scsValueSettingService;

	/// <summary>Инициализирует новый экземпляр класса <see cref="CheckLengthUtp24"/>.</summary>
	public CheckLengthUtp24(IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.ПроверкаДлиныГор_Кабеля.GetLocalizedString();
		NameOfCheck = ScsCoreLocalizationDictionary.ДлинаГор_КабеляНеПревышаетДопустимой_НеМеньшеДопустимой
			.GetLocalizedString();

		_scsValueSettingService = CwPlatform.ResolveNotNull<IScsValueSettingService>();
	}

	/// <inheritdoc />
	protected override void Check()
	{
		foreach (var port in AcadNet.GetNodes<IScsPort>())
		{
			if (port.UsingCords.Count == 0)
				continue;
			// Only the first cord decides the InBlock skip. The cast assumes UsingCord is a
			// ScsCord; any other runtime type throws InvalidCastException here.
			if (((ScsCord)port.UsingCords[0].UsingCord).Db.EnvType == DbWires.CordTypeEnum.InBlock)
			{
				CountSuccObject++;
				continue;
			}

			// SafeCabelLength is divided by 1000 before it is compared with the settings. For
			// example, 95000 becomes 95, which exceeds a MaxCuprumLength of 90.
			var cabelLength = port.SafeCabelLength / 1000;
			if (cabelLength > _scsValueSettingService.MaxCuprumLength)
			{
				var errorObj = new CaeCheckErrorObj(
					string.Format(
						ScsCoreLocalizationDictionary.ДлинаКабеляПревышаетДопустимоеЗначение_Объект___0___Панель___1___Порт___2__
							.GetLocalizedString(),
						GetName(port.MainOwner),
						ScsPort.GetPortDbName(port), port.TitleName));
				errorObj.AddErrorObj(port.MainOwner);
				ErrorList.Add(errorObj);
				CountErrorObject++;
			}
			
			// This test is separate from the maximum test, not an else branch, so both errors can
			// be recorded for one port if the settings allow it.
			if (cabelLength < _scsValueSettingService.MinHorizontalLength)
			{
				var errorObj = new CaeCheckErrorObj(
					string.Format(
						ScsCoreLocalizationDictionary.ДлинаКабеляМеньшеДопустимогоЗначения_Объект___0___Панель___1___Порт___2__
							.GetLocalizedString(),
						GetName(port.MainOwner),
						ScsPort.GetPortDbName(port), port.TitleName));
				errorObj.AddErrorObj(port.MainOwner);
				ErrorList.Add(errorObj);
				CountErrorObject++;
			}
		}
	}
}
