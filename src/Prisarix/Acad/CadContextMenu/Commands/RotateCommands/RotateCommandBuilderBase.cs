/*
 * Builds the context-menu entry for a rotate command: GetContextMenuCommands wraps the stored
 * command and label in a single MenuCommand under the localized POSITION_OF_GROUP key whatever the
 * selection, and Support defers to RotateCommandSupportChecker with the subclass's SupportedTypes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Базовый класс команд построения для команд поворота объекта
	/// </summary>
	/// <typeparam name="T"><see cref="IRotateCadCommandBase"/></typeparam>
	public abstract class RotateCommandBuilderBase<T> : ICommandBuilder
		where T : class, IRotateCadCommandBase
	{
		protected RotateCommandBuilderBase(T cadCommand, string label)
		{
			// The label is checked first, so when both arguments are invalid the label error is
			// the one thrown.
			Guard.ThrowIf.Argument.IsNullOrEmpty(label, nameof(label));
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

			_cadCommand = cadCommand;
			_label = label;
		}


		/// <inheritdoc cref="SupportedTypes"/>
		protected abstract List<WiseObjectType> SupportedTypes { get; }
		/// <inheritdoc/>
		public abstract string Name { get; }


		/// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands"/>
		public virtual IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			var localizationKey = PlatformLocalizationDictionary.POSITION_OF_GROUP.GetLocalizedString();
			var mc = new MenuCommand(_cadCommand, _label, localizationKey);

			var menuCommands = new List<MenuCommand> { mc };
			return menuCommands;
		}

		/// <inheritdoc/>
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var checker = new RotateCommandSupportChecker();
			// Only IAcadNode objects are checked: at least one must exist and each must have a
			// type in SupportedTypes; a Pad plus a Component passes for Rotate180CommandBuilder
			// but fails for ResetRotationCommandBuilder, which lists only Component.
			var support = checker.Support(objects, SupportedTypes);
			return support;
		}

		private readonly T _cadCommand;
		private readonly string _label;
	}
}
