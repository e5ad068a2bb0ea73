/*
 * Context-menu command for UGO replacement. It is offered when a ChangeUgoCommandSupportChecker
 * built over the injected UGO types accepts the selection. Invoking it runs a new
 * ChangeUgoCommandAction with both injected services. Both dependencies are null-checked at
 * construction and reused by every checker and action the instance creates.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.ChangeUgo;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands.QuadCommands.Changeugo
{
	[CommonPrisarixCommandsQuadGroup]
	public sealed class ChangeUgoQuadCommand : IQuadMenuCommand
	{
		private readonly IUgoBaseComponent _ugoBaseComponent;
		private readonly IUgoTypes _ugoTypes;

		public ChangeUgoQuadCommand(IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes)
		{
			Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, "ugoBaseComponent");
			Guard.ThrowIf.Argument.IsNull(ugoTypes, "ugoTypes");

			_ugoBaseComponent = ugoBaseComponent;
			_ugoTypes = ugoTypes;
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var checker = new ChangeUgoCommandSupportChecker(_ugoTypes);
			return checker.Support(objects);
		}

		public void Invoke(ReadOnlyCollection<IAcadObject> objects)
		{
			var act = new ChangeUgoCommandAction(_ugoBaseComponent, _ugoTypes);
			act.Invoke(objects);
		}

		/// <summary>
		/// Reports that it does not accept several objects at once.
		/// </summary>
		public bool SupportMultipleObjects => false;

		public string Name => "CW_QUAD_CHANGE_UGO";

		public string Label => CadToolwareLocalizationDictionary.ЗаменитьУГО.GetLocalizedString();
	}
}
