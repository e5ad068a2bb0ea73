/*
 * Draws the main-information table from a template dwg file. The command takes the report
 * document's base folder and appends the template file name. It then hands that path and the
 * document to the injected table creator, which does all the drawing.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report.ModelSpaceTables;
using Prisarix.Utils;
using static Prisarix.OS;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Heating.AddIn.Report.MainInformation;

public sealed class MainInformationInDocumentCreator : DocReportCommand<MainInformationReport>
{
	#region Variables
	private readonly IReportTableCreator _tableCreator;
	#endregion

	#region Constructors

	public MainInformationInDocumentCreator(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
		IDocReportSettingsService docReportSettings, IReportTableCreator tableCreator):base(caeApplication, messageBoxOutput, docReportSettings)
	{
		// A null table creator fails here at construction rather than later, when the table is
		// drawn.
		Guard.ThrowIf.Argument.IsNull(tableCreator);
		_tableCreator = tableCreator;
	}
	#endregion

	#region Methods

	public override void DoImpl()
	{
		//Подготовка к черчению через указатель на dwg файл данных расположенного по пути GetBaseFolder()\\table_main_information.dwg
		var filePath = PathCombiner.Combine(DocumentObject.GetBaseFolder(), "table_main_information.dwg");
		_tableCreator.DrawTable(DocumentObject, filePath);
	}

	#endregion
}
