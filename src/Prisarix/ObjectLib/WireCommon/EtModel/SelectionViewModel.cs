/*
 * Presents the boards of building shells as a checkable drop-down with a summary text, and
 * notifies bindings when the open state or the text changes. Shells go to the held
 * AllBuildingsSelectionModel, whose Boards feed the selected and unselected lists, which are
 * rebuilt on every read. SetSelectedBoard restores check states from a list of excluded ids.
 * UpdateText rebuilds the summary and checks every board when none is checked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel
{
    public sealed class SelectionViewModel : INotifyPropertyChanged
    {
        private readonly AllBuildingsSelectionModel _buildingsModel = new AllBuildingsSelectionModel();
        private bool _isDropDownOpen;
        private string _selectedBoardString;

        public void SetShells([NotNull] IReadOnlyList<IBuildingModelBuilding> buildings, [NotNull] IReadOnlyList<EtNode> shells)
        {
            Guard.ThrowIf.Argument.IsNull(shells, nameof(shells));
            Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));

            _buildingsModel.SetShells(buildings, shells);
        }

        public bool IsDropDownOpen
        {
            get => _isDropDownOpen;
            set
            {
                _isDropDownOpen = value;
                OnPropertyChanged(nameof(IsDropDownOpen));
            }
        }

        public AllBuildingsSelectionModel BuildingsModel => _buildingsModel;

        /// <summary>
        /// Boards whose IsChecked is null fall into neither this list nor the unchecked one.
        /// </summary>
        public IReadOnlyList<ElBoardSelectionModel> SelectedElBoards => BuildingsModel.Boards.Where(board => board.IsChecked.HasValue && board.IsChecked.Value).ToList();
        /// <summary>
        /// Only unchecked boards whose shell object is an IAcadObject count, because the id is read
        /// from its AcId.
        /// </summary>
        public IReadOnlyList<GlobalId> NotSelectedBoardIds => BuildingsModel.Boards
            .Where(board => board.IsChecked.HasValue && !board.IsChecked.Value)
            .Where(board => board.Shell.EtNodeObject is IAcadObject)
            .Select(board => ((IAcadObject) board.Shell.EtNodeObject).AcId).ToList();

        /// <summary>
        /// Boards with a null IsChecked, or whose shell object is not an IAcadObject, keep their
        /// state. Every other board is checked unless its AcId is in the list, so an empty list
        /// checks them all.
        /// </summary>
        public void SetSelectedBoard(IReadOnlyList<GlobalId> notSelectedBoardNames)
        {
            foreach (var board in BuildingsModel.Boards
                         .Where(board => board.IsChecked.HasValue)
                         .Where(board => board.Shell.EtNodeObject is IAcadObject)
                         .Distinct().ToList())
                board.IsChecked = !notSelectedBoardNames.Any(id => id.Equals(((IAcadObject)board.Shell.EtNodeObject).AcId));
        }

        public string SelectedBoardsString
        {
            get => _selectedBoardString;
            set
            {
                _selectedBoardString = value;
                OnPropertyChanged(nameof(SelectedBoardsString));
            }
        }

        /// <summary>
        /// Returns true only when the text really changed. The first call always sets it, since the
        /// stored string starts as null.
        /// </summary>
        public bool UpdateText()
        {
            var text = GetUpdatedText();
            if (!text.Equals(SelectedBoardsString))
            {
                SelectedBoardsString = text;
                return true;
            }

            return false;
        }

        public bool IsAnySelectedFloors => SelectedElBoards.Any();
        /// <summary>
        /// The count includes boards with a null IsChecked, so any such board keeps this false.
        /// </summary>
        public bool IsAllSelectedFloors => SelectedElBoards.Count() == BuildingsModel.Boards.Count();

        private string GetUpdatedText()
        {
            // An empty selection is never shown: all boards are checked as a side effect, and the
            // "all" text is returned.
            if (!IsAnySelectedFloors)
            {
                BuildingsModel.SetAllChecked();
                return CaeProjectLocalizationDictionary.ShellAll.GetLocalizedString();
            }

            if (IsAllSelectedFloors)
                return CaeProjectLocalizationDictionary.ShellAll.GetLocalizedString();

            // For example, with boards "B1" and "B3" checked out of three, the result is "B1, B3".
            var selectedFloorNames = SelectedElBoards.Select(floor => floor.Text).ToList();
            return string.Join(", ", selectedFloorNames);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
