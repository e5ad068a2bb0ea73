/*
 * Contributes one context-menu item that runs the injected show-objects-properties command. The
 * label joins the localized properties text with the application name in parentheses, and the name
 * is resolved from the application type. The item is offered for any non-empty selection, whatever
 * the object types.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.CadCommand.Commands;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.CadContextMenu.ShowPropertyPage
{
	[CommandBuilder]
	public sealed class ShowPropertyPageCommandBuilder : ICommandBuilder, INameable
	{
		public ShowPropertyPageCommandBuilder(IShowObjectsPropertiesCadCommand showObjectsPropertiesCadCommand,
												IApplicationInformation applicationInformation)
		{
			Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
			Guard.ThrowIf.Argument.IsNull(showObjectsPropertiesCadCommand, nameof(showObjectsPropertiesCadCommand));
			
			_showObjectsPropertiesCadCommand = showObjectsPropertiesCadCommand;
			_applicationInformation = applicationInformation;
		}

		private readonly IApplicationInformation _applicationInformation;
		private readonly IShowObjectsPropertiesCadCommand _showObjectsPropertiesCadCommand;

		public string Name => nameof(ShowPropertyPageCommandBuilder);

		/// <summary>
		/// Label is rebuilt on every read, so each call to GetContextMenuCommands picks up the
		/// current language and application type. The result has the form "&lt;localized text&gt;
		/// (&lt;application name&gt;)".
		/// </summary>
		private string Label => $"{LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Свойства)} " +
								$"({ApplicationNameResolver.GetApplicationName(_applicationInformation.ApplicationType)})";

		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			var command = new MenuCommand(_showObjectsPropertiesCadCommand, Label);

			return new List<MenuCommand>{command};
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var support = new ShowPropertyPageCommandSupportChecker();

			return support.Support(objects);
		}
	}

	public sealed class ShowPropertyPageCommandSupportChecker
	{
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// One or more objects of any kind pass. Only an empty collection gives false, and a
			// null collection makes the guard above throw.
			return !objects.IsEmpty();
		}
	}
}
