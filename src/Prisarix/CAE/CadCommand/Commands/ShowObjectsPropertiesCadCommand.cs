/*
 * Shows the property grid for the current selection set. A null service is rejected at
 * construction.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	public sealed class ShowObjectsPropertiesCadCommand : IShowObjectsPropertiesCadCommand
	{
		#region::Public,Ctors

		public ShowObjectsPropertiesCadCommand(IPropertyGridService propertyGridService)
		{
			Guard
				.ThrowIf
				.Argument
				.IsNull(propertyGridService)
			;

			_propertyGridService = propertyGridService;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_SHOW_PROPERTIES;

		/// <summary>
		/// Declared as a multi-object select, matching Invoke's use of the whole selection set
		/// rather than one object.
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectsSelect;

		public void Invoke()
		{
			_propertyGridService.ShowPropertyGridForSelectionSet();
		}

		#endregion

		#region::Private,Fields

		private readonly IPropertyGridService _propertyGridService;

		#endregion
	}
}
