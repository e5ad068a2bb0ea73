/*
 * Turns a shell report into a CAD table. The command is enabled only while the CAD document
 * service returns a non-empty current drawing path. When run, it checks that the report pattern is
 * a shell pattern item and that its first-page template exists on disk. It then collects the
 * report rows, brings the CAD window forward and hands the template, rows and paper scale to the
 * report service. Each failed check either returns silently or shows an error box, and stops
 * before any CAD work.
 */
#nullable enable
using System.IO;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Cad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.Localization;

namespace Prisarix.Electrica.AddIn.Reports.ShellReport
{
	/// <summary>
	/// Generic over the concrete report type, so one command class serves every report derived from
	/// ElShellReportBase.
	/// </summary>
	[FullLicenseCommand]
	public sealed class ElShellReportCreateDwgCommand<T> : DocReportCommand<T>, ICommandNoActivateMainForm where T : ElShellReportBase
	{
		[NotNull] private readonly IEngProjectService _engProjectService;
		[NotNull] private readonly ICwCadDocService _cwCadDocService;
		[NotNull] private readonly IAcadReportService _acadServicesReportService;
		[NotNull] private readonly ICwDatabaseInfo _cwDatabaseInfo;

		public ElShellReportCreateDwgCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IEngProjectService engProjectService, ICwCadDocService cwCadDocService, IAcadReportService acadServicesReportService, IDocReportSettingsService docReportSettings, ICwDatabaseInfo cwDatabaseInfo) : base(caeApplication, messageBoxOutput, docReportSettings)
		{
			_engProjectService = engProjectService;
			_cwCadDocService = cwCadDocService;
			_acadServicesReportService = acadServicesReportService;
			_cwDatabaseInfo = cwDatabaseInfo;
		}

		public override bool Enabled
		{
			get
			{
				// Enabled is recomputed on every read, and a null or empty path disables the
				// command.
				_cwCadDocService.GetCurrentDwg(out var cwPath);
				return string.IsNullOrEmpty(cwPath) == false;
			}
		}

		public override void DoImpl()
		{
			// A pattern whose document is not a shell pattern item ends the command with no
			// message.
			if (DocumentObject.Report.Pattern.Document is not ElShellReportBasePatternDocumentItem elShellReportBasePatternDocumentItem) return;

			if (string.IsNullOrEmpty(elShellReportBasePatternDocumentItem.CadDocFirstPage))
			{
				MessageBoxOutput.Show(StudioKitLocalizationDictionary.Ошибка.GetLocalizedString(), PlatformLocalizationDictionary.ЛицензияНеСоответствуетТребованиямКоманды, MessageBoxButton.OK, MessageBoxImage.DialogError);
				return;
			}

			// The template name is resolved to a full path before the existence check, but the
			// missing-file message shows the unresolved name.
			var templateFirstPagePath = elShellReportBasePatternDocumentItem.GetDocTemplateFullPath(elShellReportBasePatternDocumentItem.CadDocFirstPage);
			if (!File.Exists(templateFirstPagePath))
			{
				MessageBoxOutput.Show( string.Format( CaeProjectLocalizationDictionary.ФайлЧертежаЯвляющийсяШаблономОтсутствует.GetLocalizedString(), elShellReportBasePatternDocumentItem.CadDocFirstPage), PlatformLocalizationDictionary.ЛицензияНеСоответствуетТребованиямКоманды, MessageBoxButton.OK, MessageBoxImage.DialogError);
				return;
			}

			var lines = ReportDocument.GetDataFromReport(DocumentObject);

			// The window is activated only after all checks pass and the rows are gathered, so a
			// failed check leaves focus where it was.
			CadWindowHelper.ActivateCadWindow(_engProjectService);

			// The paper scale is read just before table creation and passed along with the
			// template path and rows.
			var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();
			_acadServicesReportService.CreateTable(templateFirstPagePath, lines, paperScaleToUnit, "");
		}
	}
}
