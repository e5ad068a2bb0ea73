using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем, установлены ли модули в кроссе(в которых запрещена установка кабелей)
/// Если в кроссе в профиле есть плинты то модуль необходимо выбрать
/// </summary>
/// <seealso cref="ScsDbRefCheck" />
internal sealed class CheckIDbObjects07 : ScsDbRefCheck
{
	/// <summary>Инициализирует новый экземпляр класса <see cref="CheckIDbObjects07"/>.</summary>
	public CheckIDbObjects07(IAcadNet net) : base(net) { }

	/// <inheritdoc />
	protected override void OnCheckEnd()
	{
		CheckBaseCrossPlintModules();
	}

	/// <summary>
	/// Crosses are found by type test over all nodes; any node that is not a cross is skipped. Only
	/// profiles that hold at least one plint are checked.
	/// </summary>
	private void CheckBaseCrossPlintModules()
	{
		foreach (var node in AcadNet.Nodes)
		{
			if (node is not ScsBaseCross cross)
				continue;
			foreach (var profile in cross.ProfileList)
			{
				if (profile.PlintList.Count == 0)
					continue;
				// A DbId of -1 marks a module that was not picked from the database; each such
				// profile adds one error that points at its cross.
				if (profile.UsingModule.DbId == -1)
				{
					var errorObj = new CaeCheckErrorObj(
						string.Format(
							ScsCoreLocalizationDictionary.В__0__Кросса__1__НеЗаданИзБазыДынныхИспользуемыйМодуль
								.GetLocalizedString(),
							profile.TitleName, cross.TitleName));
					errorObj.AddErrorObj(cross);
					ErrorList.Add(errorObj);
					CountErrorObject++;
				}
			}
		}
	}
}
