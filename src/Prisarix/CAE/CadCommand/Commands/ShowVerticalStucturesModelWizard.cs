/*
 * A command that opens the vertical structures model wizard through its service.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.VerticalStructures;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	public sealed class ShowVerticalStucturesModelWizard : ICadCommand
	{
		#region::Public,Ctors

		public ShowVerticalStucturesModelWizard(IVerticalStructuresService verticalStructuresService)
		{
			// Stored without a null check; a null service throws only when the command runs.
			_verticalStructuresService = verticalStructuresService;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CW_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_SHOW_VERTICAL_STRUCTURES_WIZARD;

		/// <summary>
		/// Declared single-object select, though Invoke uses no selection.
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectSelect;

		public void Invoke()
		{
			_verticalStructuresService.ShowVerticalStucturesModelWizard();
		}

		#endregion

		#region::Private,Fields

		private readonly IVerticalStructuresService _verticalStructuresService;

		#endregion
	}
}
