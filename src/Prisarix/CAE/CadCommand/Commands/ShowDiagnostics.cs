/*
 * Shows the diagnostics service's view and does nothing else.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	public sealed class ShowDiagnostics : ICadCommand
	{
		#region::Public,Ctors

		public ShowDiagnostics(IDiagnosticsService diagnosticsService)
		{
			// No null check is made; a null service fails at Invoke, not here.
			_diagnosticsService = diagnosticsService;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_DIAGNOSTICS;

		/// <summary>
		/// Marked single-object select, though Invoke ignores any selection.
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectSelect;

		public void Invoke()
		{
			_diagnosticsService.Show();
		}

		#endregion

		#region::Private,Fields

		private readonly IDiagnosticsService _diagnosticsService;

		#endregion
	}
}
