/*
 * A command that needs no selection; it hands control to the database proxy component to select a
 * database object.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Db.DatabaseProxyComponent;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	public sealed class ShowDbAgent : ICadCommand
	{
		#region::Public,Ctors

		public ShowDbAgent(IDatabaseProxyComponent databaseProxyComponent)
		{
			// Stored without a null check; a null component fails only when Invoke runs.
			_databaseProxyComponent = databaseProxyComponent;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_DATABASE;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			_databaseProxyComponent.SelectDbObject();
		}

		#endregion

		#region::Private,Fields

		private readonly IDatabaseProxyComponent _databaseProxyComponent;

		#endregion
	}
}
