/*
 * For each ScsShellDistr, compares the largest SlotEndNumber among its panels with the database
 * cell count DbCellCount. Each cabinet adds exactly one count, either success or error.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем выходят ли панели за пределы шкафа
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckShellFilling : ScsBaseCheck
{
	/// <summary>Создает экземпляр класса <see cref="CheckShellFilling"/>.</summary>
	public CheckShellFilling(Acad.IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.ЗаполнениеШкафа.GetLocalizedString();
		NameOfCheck = ScsCoreLocalizationDictionary.ПроверкаЗаполненияШкафа.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		foreach (var shell in AcadNet.GetNodes<ScsShellDistr>())
		{
			CheckShell(shell);
		}
	}

	private void CheckShell(IScsShellDistr shell)
	{
		int cellCount = shell.Db.DbCellCount;
		// An empty cabinet passes straight away. This early return also keeps Max from running on
		// an empty sequence, where it would throw InvalidOperationException.
		if (shell.PanelList.Count <= 0)
		{
			CountSuccObject++;
			return;
		}

		int maxPanelCellindx = shell.PanelList.Max(panel => panel.SlotEndNumber);
		// Only a value above the cell count fails. With 42 cells, a panel ending at 43 is an error
		// and one ending at 42 passes.
		if (maxPanelCellindx > cellCount)
		{
			var errorEbj =
				new CaeCheckErrorObj(string.Format(
					ScsCoreLocalizationDictionary.ВШкаф__0__УстановленыПанелиЗаПределамиРазмераШкафа
						.GetLocalizedString(),
					shell.TitleName));
			// The error is attached to the cabinet as a whole, not to the panel that sticks out.
			errorEbj.AddErrorObj(shell);

			CountErrorObject++;
			ErrorList.Add(errorEbj);

			return;
		}

		CountSuccObject++;
	}
}
