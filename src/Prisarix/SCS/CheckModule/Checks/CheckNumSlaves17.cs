/*
 * Examines group ports that sit in a ScsSwitchPanel and reports two problems: a connection with
 * zero ports, and a connection using more ports than its master panel's Db.SlotsCount. Every other
 * port is skipped. Errors point at the panels' ParentObject rather than at the port or the panel.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.SCS;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем порты подключенные к панели
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckNumSlaves17 : ScsBaseCheck
{
	/// <summary>Создает экземпляр класса <see cref="CheckNumSlaves17"/>.</summary>
	public CheckNumSlaves17(Acad.IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.ПревышениеПодключенийКПанели_стойке_панель_панель_.GetLocalizedString();
		NameOfCheck =
			ScsCoreLocalizationDictionary
				.ПроверкаПревышенияКол_ваПодключаемыхПортовНадКол_вомПортовПанели_стойки_СоединениеПанель_панель_
				.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		foreach (var port in AcadNet.GetNodes<IScsPort>())
		{
			// The as-cast gives null for ports that are not group ports, so the null-conditional
			// pattern test fails and those ports are skipped. The same happens to group ports
			// whose parent is not a ScsSwitchPanel.
			var groupPort = port as ScsGroupPort;
			if (groupPort?.ParentObject is not ScsSwitchPanel slavePanel)
				continue;
			switch (groupPort.UsingPorts)
			{
				// A zero-port connection is an error whatever its master is, and it never adds to
				// the success count.
				case 0:
				{
					var er = new CaeCheckErrorObj(string.Format(
						ScsCoreLocalizationDictionary.ЧислоПортовВСоединении__0__ВПанели__1___Шкафа__2__Равно0_
							.GetLocalizedString(),
						groupPort.TitleName, slavePanel.PanelMarking,
						slavePanel.ParentObject.TitleName));
					er.AddErrorObj(slavePanel.ParentObject);
					ErrorList.Add(er);
					CountErrorObject++;
					break;
				}
				default:
				{
					// Inside the switch, continue moves to the next port of the foreach loop.
					// Group ports whose Master is not a ScsSwitchPanel therefore get neither a
					// success count nor an error count.
					if (groupPort.Master is not ScsSwitchPanel panel)
						continue;
					// For example, 30 ports against a panel with 24 slots is an error, while
					// exactly 24 ports passes.
					if (groupPort.UsingPorts > panel.Db.SlotsCount)
					{
						var er = new CaeCheckErrorObj(
							string.Format(
								ScsCoreLocalizationDictionary
									.Ошибка_ЧислоПортовВСоединении__0__ВПанели__1___Шкафа__2__БольшеЧемЧислоПортовВПанели__3___Шкафа__4__
									.GetLocalizedString(),
								groupPort.TitleName, slavePanel.PanelMarking,
								slavePanel.ParentObject.TitleName, panel.PanelMarking,
								panel.ParentObject.TitleName));
						er.AddErrorObj(slavePanel.ParentObject);
						// Both the slave panel's parent and the master panel's parent are
						// attached, so both can be located from one error.
						er.AddErrorObj(panel.ParentObject);
						ErrorList.Add(er);
						CountErrorObject++;
					}
					else
					{
						CountSuccObject++;
					}

					break;
				}
			}
		}
	}
}
