/*
 * A command that needs no selection and is allowed outside a project; it asks the UGO base
 * component to set its plug point.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class SetUgoPlugPoint : ICadCommand
	{
		#region::Public,Ctors

		/// <summary>
		/// No null check is made, so a null component fails only when Invoke runs.
		/// </summary>
		public SetUgoPlugPoint(Acad.IUgoBaseComponent ugoBaseComponent)
		{
			_ugoBaseComponent = ugoBaseComponent;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_UGOSETPP;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			_ugoBaseComponent.SetPlugPoint();
		}

		#endregion

		#region::Private,Fields

		private readonly Acad.IUgoBaseComponent _ugoBaseComponent;

		#endregion
	}
}
