/*
 * Offers one context-menu item for the trace-orientation command, labelled from
 * CHANGE_TRACE_ORIENTATION_COMMAND_LABEL and given no group key, whenever
 * ChangeTraceOrientationCommandSupportChecker accepts the selection.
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
	/// Команда для изменения ориентации трассы
	/// </summary>
	[CommandBuilder]
	public sealed class ChangeTraceOrientationCommandBuilder : ICommandBuilder
	{
		/// <summary>
		/// Конструктор <see cref="ChangeTraceOrientationCommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда для изменения ориентации трассы</param>
		public ChangeTraceOrientationCommandBuilder(IChangeTraceOrientationCadCommand cadCommand)
		{
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
			_cadCommand = cadCommand;
		}


		/// <inheritdoc/>
		public string Name => nameof(ChangeTraceOrientationCommandBuilder);


		/// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands"/>
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			// The selection is not consulted here; filtering happens only in Support.
			var commandName = PlatformLocalizationDictionary.CHANGE_TRACE_ORIENTATION_COMMAND_LABEL.GetLocalizedString();
			var menuCommand = new MenuCommand(_cadCommand, commandName);

			var menuCommands = new List<MenuCommand> { menuCommand };
			return menuCommands;
		}

		private readonly IChangeTraceOrientationCadCommand _cadCommand;
		/// <inheritdoc cref="ICommandBuilder.Support"/>
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var supportChecker = new ChangeTraceOrientationCommandSupportChecker();

			// The checker throws on a null list and returns true only for a non-empty selection
			// made entirely of IAcadTrace objects, so two traces pass while an empty selection or
			// a trace plus any other object fails.
			var isSupport = supportChecker.Support(objects);
			return isSupport;
		}
	}
}
