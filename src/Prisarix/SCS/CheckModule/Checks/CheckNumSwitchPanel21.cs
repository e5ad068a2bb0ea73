/*
 * For each ScsShellDistr, checks the panel numbers of qualifying switch panels. Each number must
 * be positive and unique within that cabinet. A new list is created for every shell, so two
 * different cabinets may use the same panel numbers.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем номера панелей в шкафу
/// и номера панелей (есть ли дубликаты)
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckNumSwitchPanel21 : ScsBaseCheck
{
	/// <summary>Создает экземпляр класса <see cref="CheckNumSwitchPanel21"/>.</summary>
	public CheckNumSwitchPanel21(Acad.IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.УникальностьНомеровПанелейВШкафу.GetLocalizedString();
		NameOfCheck =
			ScsCoreLocalizationDictionary.ДляПанелиВШкафуЗаданЕеНомерИНетСовпадающихНомеровПанелейВШкафу
				.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		var shellList = AcadNet.GetNodes<ScsShellDistr>();
		foreach (var shell in shellList)
		{
			var panelIndexList = new List<int>();
			foreach (var node in shell.PanelList)
			{
				var panel = node as ScsSwitchPanel;
				// Skipped panels add no count: nodes that are not a ScsSwitchPanel, panels with an
				// empty SlaveList, and panels whose first slave refers to a ScsGroupPort.
				if (panel == null || panel.SlaveList.Count == 0 || panel.SlaveList[0].RefObject is ScsGroupPort)
					continue;
				// A zero or negative index is reported and is not added to the list, so it takes
				// no part in the duplicate test.
				if (node.PanelIndex <= 0)
				{
					var error =
						new CaeCheckErrorObj(string.Format(
							ScsCoreLocalizationDictionary.НедопустимоеЗначениеНомераПанелиВШкафе__0__Панель___1__
								.GetLocalizedString(),
							node.ParentObject.TitleName, node.PanelMarking));
					error.AddErrorObj(node.ParentObject);
					ErrorList.Add(error);
					CountErrorObject++;
				}
				else if (panelIndexList.Contains(node.PanelIndex))
				{
					var error =
						new CaeCheckErrorObj(string.Format(
							ScsCoreLocalizationDictionary.ВШкафе_0_УжеСуществуетПанельСНомером_1_Панель__2_
								.GetLocalizedString(),
							node.ParentObject.TitleName, node.PanelIndex, node.PanelMarking));
					error.AddErrorObj(node.ParentObject);
					ErrorList.Add(error);
					CountErrorObject++;
				}
				else
				{
					panelIndexList.Add(node.PanelIndex);
					CountSuccObject++;
				}
			}
		}
	}
}
