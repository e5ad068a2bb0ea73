/*
 * Contributes a single context-menu item that launches the master connection command. The header
 * and the tooltip come from two separate localization dictionaries. The item is offered only when
 * exactly one object is selected and that object implements IPortMaster.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadContextMenu.MasterDeviceConnecting
{
	[CommandBuilder]
	public sealed class MasterDeviceConnectingCommandBuilder : ICommandBuilder, INameable
	{
		public MasterDeviceConnectingCommandBuilder(IMasterConnectionObjectCadCommand cadCommand)
		{
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
			
			_cadCommand = cadCommand;
		}

		private readonly IMasterConnectionObjectCadCommand _cadCommand;

		public string Name => nameof(MasterDeviceConnectingCommandBuilder);

		/// <summary>
		/// The objects argument is not used; the item is the same for every supported selection.
		/// </summary>
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			string header = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.МастерПодключения);
			string toolTip = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.МастерПодключения);
			var command = new MenuCommand(_cadCommand, header, toolTip);

			return new List<MenuCommand>{command};
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var support = new MasterDeviceConnectingCommandSupportChecker();

			return support.Support(objects);
		}
	}

	public sealed class MasterDeviceConnectingCommandSupportChecker
	{
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// The && short-circuits, so First runs only when Count is 1 and cannot throw on an
			// empty collection.
			return objects.Count == 1 && objects.First() is IPortMaster;
		}
	}
}
