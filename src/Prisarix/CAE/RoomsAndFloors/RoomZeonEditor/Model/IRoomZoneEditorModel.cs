/*
 * Edits a room's zone rectangles: add, remove or rename one, list them, and toggle whether they
 * show on the plan.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;

public interface IRoomZoneEditorModel
{
	bool ShowOnPlan { get; set; }
	void AddRect();
	void RemoveRect(RoomZoneModel zone);
	void RenameRect(RoomZoneModel zone);
	IEnumerable<RoomZoneModel> GetAcadCountourRects();
}
