/*
 * Asks the user for a zone name by showing a name dialog seeded with the current name and the
 * names already in use, owned through the dialog stack.
 */
using Guard;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.View;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;

[Component]
public sealed class RoomZoneNameService : IRoomZoneNameService
{
	private readonly IDialogStack _dialogStack;
	
	public RoomZoneNameService(IDialogStack dialogStack)
	{
		Ensure.That(dialogStack).IsNotNull();

		_dialogStack = dialogStack;
	}

	public string? GetZoneName(string currentName, ConstantSet<string> takenNames)
	{
		Ensure.That(currentName).IsNotNull();
		Ensure.That(takenNames).IsNotNull();
		
		RoomZoneEditorNameDialogView nameDialogView = new RoomZoneEditorNameDialogView(currentName, takenNames);

		return ShowDialog(nameDialogView);
	}

	private string? ShowDialog(RoomZoneEditorNameDialogView nameDialogView)
	{
		bool? result = nameDialogView.ShowDialogOnOwner(_dialogStack);
		// Any dialog result other than true, including null, yields null; otherwise the name typed
		// in the dialog is returned.
		if (!result.HasValue || result.Value == false)
		{
			return null;
		}

		return nameDialogView.ZoneName;
	}
}
