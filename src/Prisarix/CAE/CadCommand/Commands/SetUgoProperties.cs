/*
 * A command that needs no selection and is allowed outside a project; it asks the UGO base
 * component to set the UGO properties.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class SetUgoProperties : ICadCommand
	{
		#region::Public,Ctors

		/// <summary>
		/// Stored without a null check; a null component throws only at Invoke.
		/// </summary>
		public SetUgoProperties(Acad.IUgoBaseComponent ugoBaseComponent)
		{
			_ugoBaseComponent = ugoBaseComponent;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_UGOPROP;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			_ugoBaseComponent.SetUgoProperties();
		}

		#endregion

		#region::Private,Fields

		private readonly Acad.IUgoBaseComponent _ugoBaseComponent;

		#endregion
	}
}
