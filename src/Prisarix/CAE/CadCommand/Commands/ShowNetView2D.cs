/*
 * A command that needs no selection and shows the 2D net view through the net view service.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	public sealed class ShowNetView2D : ICadCommand
	{
		#region::Public,Ctors

		public ShowNetView2D(ICaeNetViewService caeNetViewService)
		{
			// Stored without a null check, so a null service fails only at Invoke.
			_caeNetViewService = caeNetViewService;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_SCS_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_VIEWNET3D;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			_caeNetViewService.ShowNetView2D();
		}

		#endregion

		#region::Private,Fields

		private readonly ICaeNetViewService _caeNetViewService;

		#endregion
	}
}
