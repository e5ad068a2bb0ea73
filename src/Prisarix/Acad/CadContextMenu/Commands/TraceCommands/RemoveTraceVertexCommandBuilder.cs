/*
 * Offers one context-menu item for the remove-vertex command, labelled from
 * REMOVE_TRACE_VERTEX_LABEL with no group key, when TraceVertexCommandsSupportChecker accepts the
 * selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.CadCommands.TraceCommands;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
	/// <summary>
	/// Команда удаления вершины трассы
	/// </summary>
	[CommandBuilder]
	public sealed class RemoveTraceVertexCommandBuilder : ICommandBuilder
	{
		private readonly IRemoveTraceVertexCadCommand _cadCommand;

		/// <summary>
		/// Конструктор <see cref="RemoveTraceVertexCommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда удаления вершины трассы</param>
		public RemoveTraceVertexCommandBuilder(IRemoveTraceVertexCadCommand cadCommand)
		{
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
			_cadCommand = cadCommand;
		}

		/// <inheritdoc/>
		public string Name => nameof(RemoveTraceVertexCommandBuilder);

		/// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands"/>
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{

			var commandName = PlatformLocalizationDictionary.REMOVE_TRACE_VERTEX_LABEL.GetLocalizedString();
			// The objects argument is not used; the item is built the same way for any selection.
			var menuCommand = new MenuCommand(_cadCommand, commandName);

			var menuCommands = new List<MenuCommand> { menuCommand };
			return menuCommands;
		}

		/// <inheritdoc cref="ICommandBuilder.Support"/>
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var supportChecker = new TraceVertexCommandsSupportChecker();

			// Passes only when exactly one object is selected and it is an IAcadTrace, so two
			// traces fail and a null list makes the checker throw; this fits
			// RemoveTraceVertexCommandAction, which reads the AcId of objects[0] alone.
			var isSupport = supportChecker.Support(objects);
			return isSupport;
		}
	}
}
