/*
 * Opens the room zone editor dialog for exactly one selected contour. It builds the editor model
 * from the contour and the held services, then shows the model's view as a dialog over the dialog
 * stack.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.View;
using Prisarix.Platform.FormExtension;
using Guard;

namespace Prisarix.CAE.CadContextMenu.CreateRoomRectZone;

public sealed class CreateRoomRectZoneCommandAction
{
	private readonly IWoFactory _woFactory;
	private readonly IRoomZoneNameService _roomZoneNameService;
	private readonly IDialogStack _dialogStack;
	private readonly ICadDocumentScale _documentScale;

	public CreateRoomRectZoneCommandAction(IWoFactory woFactory, IRoomZoneNameService roomZoneNameService, IDialogStack dialogStack, ICadDocumentScale documentScale)
	{
		ThrowIf.Argument.IsNull(documentScale);
		ThrowIf.Argument.IsNull(dialogStack);
		ThrowIf.Argument.IsNull(woFactory);
		ThrowIf.Argument.IsNull(roomZoneNameService);
		_woFactory = woFactory;
		_roomZoneNameService = roomZoneNameService;
		_dialogStack = dialogStack;
		_documentScale = documentScale;
	}

	public void Invoke(IReadOnlyList<IAcadObject> objects)
	{
		ThrowIf.Argument.IsNull(objects);
		// FirstOrDefault yields null on an empty list, so the cast cannot throw before the count
		// check runs; zero objects, two contours or one non-contour all return without a dialog.
		IAcadContour acadContour = objects.FirstOrDefault() as IAcadContour;
		if (objects.Count != 1 || acadContour is null)
		{
			return;
		}

		RoomZoneEditorModel editorModel = new(_woFactory, acadContour, _roomZoneNameService, _documentScale);
		RoomZoneEditorView editorView = new(editorModel);
		// This class keeps no reference to the model or the view once the call returns.
		editorView.ShowDialogOnOwner(_dialogStack);
	}
}
