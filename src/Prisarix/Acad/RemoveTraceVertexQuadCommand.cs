/*
 * Quad-menu command for removing a trace vertex. Support passes the selection to a
 * TraceVertexCommandsSupportChecker, and Invoke hands it to a RemoveTraceVertexCommandAction that
 * receives the injected connector splitter.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.TraceCommands;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands.TraceCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad
{
	[TraceCommandsQuadGroup]
	public sealed class RemoveTraceVertexQuadCommand : IQuadMenuCommand, INameable
	{
		private readonly IWoConnectorSplitter _woConnectorSplitter;

		public RemoveTraceVertexQuadCommand(IWoConnectorSplitter woConnectorSplitter)
		{
			// The splitter is required because every Invoke passes it to the action.
			Guard.ThrowIf.Argument.IsNull(woConnectorSplitter, nameof(woConnectorSplitter));
			_woConnectorSplitter = woConnectorSplitter;
		}

		#region IQuadMenuCommand Members

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			// A new checker is built on each call, so nothing is kept between calls.
			TraceVertexCommandsSupportChecker checker = new TraceVertexCommandsSupportChecker();
			return checker.Support(objects);
		}

		public void Invoke(ReadOnlyCollection<IAcadObject> objects)
		{
			RemoveTraceVertexCommandAction trackController = new RemoveTraceVertexCommandAction(_woConnectorSplitter);
			trackController.Invoke(objects);
		}

		#endregion

		#region INameable Members

		/// <summary>
		/// Fixed command identifier.
		/// </summary>
		public string Name => "CW_DELETE_TRACE_POINT";

		#endregion

		public string Label => LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Удалить);

		/// <summary>
		/// Reports that the command works on a single object only.
		/// </summary>
		public bool SupportMultipleObjects => false;
	}
}
