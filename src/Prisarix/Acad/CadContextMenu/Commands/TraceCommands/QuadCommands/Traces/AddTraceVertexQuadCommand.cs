/*
 * Trace command that adds a vertex. The selection is accepted when
 * ChangeTraceOrientationCommandSupportChecker says so. Invoking it creates an
 * AddTraceVertexCommandAction over the injected connector splitter and applies it to the
 * selection. The splitter is null-checked once at construction and shared by every action this
 * instance creates.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.TraceCommands;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands.TraceCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands.QuadCommands.Traces
{
	[TraceCommandsQuadGroup]
	public sealed class AddTraceVertexQuadCommand : IQuadMenuCommand
	{
		private readonly IWoConnectorSplitter _woConnectorSplitter;

		public AddTraceVertexQuadCommand(IWoConnectorSplitter woConnectorSplitter)
		{
			Guard.ThrowIf.Argument.IsNull(woConnectorSplitter, "woConnectorSplitter");
			_woConnectorSplitter = woConnectorSplitter;
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var checker = new ChangeTraceOrientationCommandSupportChecker();
			return checker.Support(objects);
		}

		public void Invoke(ReadOnlyCollection<IAcadObject> objects)
		{
			var act = new AddTraceVertexCommandAction(_woConnectorSplitter);
			act.Invoke(objects);
		}

		public string Name => "CW_ADD_TRACE_POINT";
		public string Label => PlatformLocalizationDictionary.Добавить_вершину_трассы.GetLocalizedString();

		/// <summary>
		/// The command declares single-object selections only.
		/// </summary>
		public bool SupportMultipleObjects => false;
	}
}
