/*
 * Trace command that breaks a vertex. The selection is accepted when
 * TraceVertexCommandsSupportChecker says so. Invoking it creates a BreakTraceVertexCommandAction
 * over the injected connector splitter and applies it to the selection. It has the same structure
 * as the add-vertex command but uses a different checker and action.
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
	public sealed class BreakTraceVertexQuadCommand : IQuadMenuCommand
	{
		/// <summary>
		/// Null-checked in the constructor and passed to each action created in Invoke.
		/// </summary>
		private readonly IWoConnectorSplitter _woConnectorSplitter;

		public BreakTraceVertexQuadCommand(IWoConnectorSplitter woConnectorSplitter)
		{
			Guard.ThrowIf.Argument.IsNull(woConnectorSplitter, "woConnectorSplitter");
			_woConnectorSplitter = woConnectorSplitter;
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var checker = new TraceVertexCommandsSupportChecker();
			return checker.Support(objects);
		}

		public void Invoke(ReadOnlyCollection<IAcadObject> objects)
		{
			var act = new BreakTraceVertexCommandAction(_woConnectorSplitter);
			act.Invoke(objects);
		}

        public string Name => "CW_TRACE_BREAK";
        public string Label => PlatformLocalizationDictionary.Разбить_вершину.GetLocalizedString();

        public bool SupportMultipleObjects => false;
	}
}
