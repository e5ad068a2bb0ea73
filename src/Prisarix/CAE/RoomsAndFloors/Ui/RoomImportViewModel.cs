/*
 * Presents the floors of the given buildings as named choices for an import dialog and supplies a
 * tree item for the chosen floor. The constructor collects usable floors by name and picks the
 * initial selection. CurrentStorey builds an ImportStoreyItem for a floor the first time it is
 * asked for and reuses it afterwards. Changing SelectedFloorName raises change notifications for
 * the name and for both storey properties that depend on it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.Ui
{
    public sealed class RoomImportViewModel : INotifyPropertyChanged
    {
        private readonly IReadOnlyList<IBuildingView> _buildingViews;
        private string _selectedFloorName;

        /// <summary>
        /// Floors keyed by their ToString text, filled once in the constructor.
        /// </summary>
        private readonly Dictionary<string, IBuildingStoreyView> _storeys = new Dictionary<string, IBuildingStoreyView>();
        /// <summary>
        /// Cache of tree items per floor name, filled lazily by CurrentStorey.
        /// </summary>
        private readonly Dictionary<string, ImportStoreyItem> _floors = new Dictionary<string, ImportStoreyItem>();

        public RoomImportViewModel(IReadOnlyList<IBuildingView> buildingViews, string selectedFloorName, string operationTitleName)
        {
            Guard.ThrowIf.Argument.IsNull(buildingViews, nameof(buildingViews));

            _buildingViews = buildingViews;
            OkButtonTitle = operationTitleName ?? string.Empty;

            FillFloors();

            // The selection is set after FillFloors because the fallback depends on FloorNames. It
            // is written straight to the field, so no notification is raised.
            _selectedFloorName = GetInitialFloorName(selectedFloorName);
        }

        /// <summary>
        /// Builds a new list from the keys on every access.
        /// </summary>
        public IReadOnlyList<string> FloorNames => _storeys.Keys.ToList();

        public ImportStoreyItem CurrentStorey
        {
            get
            {
                // Returns null when the selected name is not a known floor, such as the empty
                // string chosen when no floor qualified.
                if (!_storeys.TryGetValue(SelectedFloorName, out var floor) || floor == null)
                {
                    return null;
                }

                if (!_floors.TryGetValue(SelectedFloorName, out ImportStoreyItem treeViewModel))
                {
                    treeViewModel = new ImportStoreyItem(floor);
                    _floors.Add(SelectedFloorName, treeViewModel);
                }

                return treeViewModel;
            }
        }

        public string OkButtonTitle { get; }

        public string SelectedFloorName
        {
            get => _selectedFloorName;
            set
            {
                // There is no equality check, so every assignment raises all three notifications,
                // even when the value is unchanged.
                _selectedFloorName = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(CurrentStorey));
                OnPropertyChanged(nameof(SelectedStorey));
            }
        }

        public ImportStoreyItem SelectedStorey => CurrentStorey;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips null floors, floors without spaces and floors whose ToString is null or empty;
        /// when two floors share a name, the first one met is kept.
        /// </summary>
        private void FillFloors()
        {
            foreach (IBuildingView building in _buildingViews)
            {
                foreach (IBuildingStoreyView floor in building.Floors)
                {
                    if (floor == null)
                    {
                        continue;
                    }

                    if (floor.Spaces.Count == 0)
                    {
                        continue;
                    }

                    string floorName = floor.ToString();
                    if (string.IsNullOrEmpty(floorName))
                    {
                        continue;
                    }

                    if (!_storeys.ContainsKey(floorName))
                    {
                        _storeys.Add(floorName, floor);
                    }
                }
            }
        }

        private string GetInitialFloorName(string selectedFloorName)
        {
            if (!string.IsNullOrEmpty(selectedFloorName) && FloorNames.Contains(selectedFloorName))
            {
                return selectedFloorName;
            }

            // Falls back to the first floor name, or to the empty string when there are none.
            return FloorNames.FirstOrDefault() ?? string.Empty;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
