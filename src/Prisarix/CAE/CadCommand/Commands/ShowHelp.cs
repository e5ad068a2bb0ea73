/*
 * A command allowed outside a project that opens the offline help through the help presenter.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Studio.HelpPresenter;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class ShowHelp : ICadCommand
	{
		#region::Public,Ctors

		public ShowHelp(IHelpPresenter helpPresenter)
		{
			// Stored unchecked; a null presenter fails only when the command is invoked.
			_helpPresenter = helpPresenter;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_OPS_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_SHOW_HELP;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectSelect;

		public void Invoke()
		{
			_helpPresenter.ShowOfflineHelp();
		}

		#endregion

		#region::Private,Fields

		private readonly IHelpPresenter _helpPresenter;

		#endregion
	}
}
