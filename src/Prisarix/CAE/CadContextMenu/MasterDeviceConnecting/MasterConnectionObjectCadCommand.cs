/*
 * Opens the master device connecting wizard from the context menu. The command reads the selected
 * global ids. With exactly one id it opens the wizard bound to that object; otherwise it opens the
 * general wizard. MasterDeviceConnectingCommandAction offers the same bound entry from a
 * collection of objects. It uses the first object's AcId and does nothing when the collection is
 * empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.CadCommand;
using Prisarix.CAE.CadCommand.Commands;

namespace Prisarix.CAE.CadContextMenu.MasterDeviceConnecting
{
	[CadCommand]
	public sealed class MasterConnectionObjectCadCommand : IMasterConnectionObjectCadCommand
	{
		public MasterConnectionObjectCadCommand(IMasterDeviceConnecting masterDeviceConnecting, ICadSelectionService selectionService)
		{
			Guard.ThrowIf.Argument.IsNull(selectionService, nameof(selectionService));
			Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));

			_masterDeviceConnecting = masterDeviceConnecting;
			_selectionService = selectionService;
		}

		private readonly IMasterDeviceConnecting _masterDeviceConnecting;
		private readonly ICadSelectionService _selectionService;

		public string Group => "CWP_TOOLBAR_CMDS";

		public string Name => "CW_DEV_ATCH";

		public CadCommandTypeEnum Type => CadCommandTypeEnum.CADCONTEXRAR;

		public void Invoke()
		{
			var selectedIds = _selectionService.GetSelectedGlobalIds();
			// Zero ids and two or more ids both fall back to the unbound wizard rather than
			// picking one of them.
			if( selectedIds.Count != 1 )
			{
				_masterDeviceConnecting.ShowWizard();
				return;
			}

			_masterDeviceConnecting.ShowConnectingMasterWizard(selectedIds[0]);
		}
	}

	public sealed class MasterDeviceConnectingCommandAction
	{
		public MasterDeviceConnectingCommandAction(IMasterDeviceConnecting masterDeviceConnecting)
		{
			Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));

			_masterDeviceConnecting = masterDeviceConnecting;
		}

		private readonly IMasterDeviceConnecting _masterDeviceConnecting;

		public void Invoke(ReadOnlyCollection<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// Only the first object is used; the rest of the collection is ignored.
			var acadObject = objects.FirstOrDefault();

			if( acadObject is null )
			{
				return;
			}

			_masterDeviceConnecting.ShowConnectingMasterWizard(acadObject.AcId);
		}
	}
}
