/*
 * Opens the building model wizard through the building model service. The command does no work of
 * its own, and a null service is rejected at construction.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Piping.Common.Module;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	public sealed class ShowBuildingModel : ICadCommand
	{
		#region::Public,Ctors

		public ShowBuildingModel(IBuildingModelService buildingModelService)
		{
			Guard.ThrowIf.Argument.IsNull(buildingModelService);
			_buildingModelService = buildingModelService;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CW_CAD_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_BM;

		/// <summary>
		/// Declared as a single-object select command, though Invoke reads no selection itself.
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectSelect;

		public void Invoke()
		{
			_buildingModelService.ShowBuildingModelWizard();
		}

		#endregion

		#region::Private,Fields

		private readonly IBuildingModelService _buildingModelService;

		#endregion
	}
}
