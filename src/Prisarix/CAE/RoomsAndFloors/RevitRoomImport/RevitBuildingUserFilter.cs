/*
 * Offers the user the storeys of the given buildings in a modal room import window and returns the
 * selected storey. Returns null when there is nothing to choose or the window is not confirmed.
 */
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport;

using System.Collections.Generic;
using RoomImportCommon.Interfaces;
using Guard;
using static Guard.ThrowIf;
using Platform.FormExtension;
using Ui;
using Prisarix.Utils;
using IRevitBuildingUserFilter = RevitRoomImport.Interfaces.IRevitBuildingUserFilter;

[Component]
public sealed class RevitBuildingUserFilter : IRevitBuildingUserFilter
{
    private readonly IDialogStack _dialogStack;

    public RevitBuildingUserFilter(IDialogStack dialogStack)
    {
        Argument.IsNull(dialogStack);
        _dialogStack = dialogStack;
    }

    public IImportBuildingUserFilterResult GetFloor(string floorDescription, IReadOnlyList<IBuildingView> buildingViews, string operationTitleName)
    {
        var modelView = new RoomImportViewModel(buildingViews, floorDescription, operationTitleName);
        
        // With no floor names the window is never shown.
        if (modelView.FloorNames.Count == 0)
            return null;
        
        var window = new RoomImportWindow(modelView);
        window.ShowDialogOnOwner(_dialogStack);

        // DialogResult is a nullable bool, so only an explicit true counts as confirmation; cancel
        // or close yields null.
        return window.DialogResult != true ? null : modelView.SelectedStorey;
    }
}
