/*
 * Offers the user the storeys of the given buildings in a modal room import window and returns the
 * chosen one. Returns null when there are no floors to offer or the window is not confirmed.
 */
namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport;

using System.Collections.Generic;
using RoomImportCommon.Interfaces;
using Guard;
using static Guard.ThrowIf;
using Platform.FormExtension;
using Ui;
using Prisarix.Utils;
using IIfcBuildingUserFilter = Interfaces.IIfcBuildingUserFilter;

[Component]
public sealed class IfcBuildingUserFilter : IIfcBuildingUserFilter
{
    private readonly IDialogStack _dialogStack;

    public IfcBuildingUserFilter(IDialogStack dialogStack)
    {
        Argument.IsNull(dialogStack);
        _dialogStack = dialogStack;
    }

    public IImportBuildingUserFilterResult GetFloor(string floorDescription, IReadOnlyList<IBuildingView> buildingViews, string operationTitleName)
    {
        var modelView = new RoomImportViewModel(buildingViews, floorDescription, operationTitleName);

        if (modelView.FloorNames.Count == 0)
            return null; 
        
        var window = new RoomImportWindow(modelView);
        window.ShowDialogOnOwner(_dialogStack);

        // DialogResult is a nullable bool, so only an explicit true counts as confirmation.
        // Closing the window gives null.
        return window.DialogResult != true ? null : modelView.SelectedStorey;
    }
}
