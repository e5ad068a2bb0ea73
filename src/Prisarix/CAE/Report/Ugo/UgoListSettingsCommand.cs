/*
 * Opens the UGO list settings dialog on the report's configuration tree. The configuration is
 * loaded before the dialog is shown and saved after it closes.
 */
namespace Prisarix.CAE.Report.Ugo
{
	using Prisarix.CAE.Report._Common;
	using Prisarix.CAE.Report.UgoList;
	using Prisarix.Platform;
	using Prisarix.Platform.FormExtension;
	using Prisarix.Platform.PlatformIfaces;


	public sealed class UgoListSettingsCommand : DocReportCommand<Prisarix.CAE.UgoList>
	{
		private readonly IDialogStack _dialogStack;


		public UgoListSettingsCommand(IDialogStack dialogStack, ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings) : base(caeApplication, messageBoxOutput, docReportSettings)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			_dialogStack = dialogStack;
		}


		/// <summary>
		/// Always returns true, so this command is never stopped by the report pattern check.
		/// </summary>
		protected override bool CheckReportPattern()
		{
			return true;
		}


		public override void DoImpl()
		{
			Guard.ThrowIf.Variable.IsNull(DocumentObject, nameof(DocumentObject));
			DocumentObject.LoadConfig();

			using (var ugoListSettings = new UgoListSettingsForm())
			{
				ugoListSettings.SetData(DocumentObject.ConfigRoot);
				ugoListSettings.ShowDialogOnOwner(_dialogStack);
			}

			// Runs after the dialog closes whatever the dialog's result, because that result is
			// not checked.
			DocumentObject.SaveConfig();
		}
	}
}
