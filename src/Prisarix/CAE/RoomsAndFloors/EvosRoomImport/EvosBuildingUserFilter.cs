/*
 * Lets the user pick one storey from the given building views in a window shown through the dialog
 * stack. It returns the selected storey only when the dialog is confirmed, and null when there is
 * nothing to choose or the dialog is not confirmed.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.CAE.RoomsAndFloors.Ui;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport
{
    /// <summary>
    /// Диалог выбора уровня родительского уровней при импорте помещений.
    /// </summary>
    [Component]
    public sealed class EvosBuildingUserFilter : IEvosBuildingUserFilter
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EvosBuildingUserFilter(IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(dialogStack, "dialogStack");
            _dialogStack = dialogStack;
        }

        /// <inheritdoc />
        public IImportBuildingUserFilterResult? GetFloor(string floorDescription, IReadOnlyList<IBuildingView> buildingViews, string operationTitleName)
        {
            var viewModel = new RoomImportViewModel(buildingViews, floorDescription, operationTitleName);
            // If the view model finds no floor names, no window is shown and null is returned at
            // once.
            if (viewModel.FloorNames.Count == 0)
            {
                return null;
            }
            var view = new RoomImportWindow(viewModel);
            view.ShowDialogOnOwner(_dialogStack);
            // A DialogResult of null or false gives null; only true returns the view model's
            // SelectedStorey.
            return view.DialogResult.GetValueOrDefault() ? viewModel.SelectedStorey : null;
        }

        private readonly IDialogStack _dialogStack;
    }
}
