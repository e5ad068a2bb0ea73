/*
 * Keeps the given buildings, ordered by BuildingIndex, and pairs each with its own floor-selection
 * model. It tracks the selected building and that building's transform matrix. Selecting a
 * building, whether through the index or internally, restores its matrix marked LastUsed, rebuilds
 * the floor summary text and notifies every dependent property. Choosing a matrix rewrites the
 * LastUsed flags of all the building's matrices and saves the storage only when a flag actually
 * changed.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.GUI
{
    public sealed class BuildingSelectionViewModel : INotifyPropertyChanged
    {
        private readonly IBuildingTransformationStorageService _buildingTransformationStorage;
        private bool _isDropDownOpen;
        private readonly ImmutableArray<IBuildingModelBuilding> _buildings;
        private readonly Dictionary<IBuildingModelBuilding, AllFloorsSelectionModel> _buildingFloorsModel = new Dictionary<IBuildingModelBuilding, AllFloorsSelectionModel>();
        private IBuildingModelBuilding? _selectedBuilding;
        private string? _selectedFloorString;

        public BuildingSelectionViewModel(IEnumerable<IBuildingModelBuilding> buildings, IBuildingTransformationStorageService buildingTransformationStorage)
        {
            Guard.ThrowIf.Argument.IsNull(buildingTransformationStorage, nameof(buildingTransformationStorage));
            Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));

            _buildingTransformationStorage = buildingTransformationStorage;

            foreach (var building in buildings.OrderBy(b => b.BuildingIndex))
            {
                // Add throws on a building passed twice, so duplicates in the input fail
                // construction.
                _buildingFloorsModel.Add(building, new AllFloorsSelectionModel(building));
            }

            // Positions in _buildings are the positions SelectedBuildingIndex reads and writes,
            // and BuildingTitles is built from them in the same order.
            _buildings = _buildingFloorsModel.Keys.ToImmutableArray();
            BuildingTitles = _buildings.Select(building => building.Text).ToImmutableArray();

            // Selects the first building; with an empty list the setter ignores 0, so no building
            // is selected and the index reads as -1.
            SelectedBuildingIndex = 0;
        }

        public bool IsDropDownOpen
        {
            get => _isDropDownOpen;
            set
            {
                _isDropDownOpen = value;
                OnPropertyChanged();
            }
        }

        public ImmutableArray<string> BuildingTitles { get; }

        public int SelectedBuildingIndex
        {
            // IndexOf returns -1 when no building is selected.
            get => _buildings.IndexOf(_selectedBuilding);

            set
            {
                // Out-of-range values such as -1 are ignored and the current selection stays.
                if (value >= 0 && value < _buildings.Length)
                {
                    SelectedBuilding = _buildings[value];
                }
            }
        }

        /// <summary>
        /// Asks the storage again on every enumeration, so each read reflects the storage's current
        /// matrices.
        /// </summary>
        public IEnumerable<IBuildingInsertAreaMatrix> TransformMatrices => _buildingTransformationStorage.GetBuildingMatrices(SelectedBuilding);

        public IBuildingInsertAreaMatrix? SelectedTransformMatrix
        {
            get => SelectedBuilding!.SelectedTransformMatrix;
            set
            {
                SelectedBuilding!.SelectedTransformMatrix = value;
                var anyChanged = false;
                // Example: matrices A, B, C with B marked LastUsed; choosing C sets B false and C
                // true and saves once, while choosing B again changes nothing and does not save.
                foreach (var matrix in TransformMatrices)
                {
                    var isCurrentMatrix = ReferenceEquals(matrix, value);
                    if (matrix.LastUsed != isCurrentMatrix)
                    {
                        matrix.LastUsed = isCurrentMatrix;
                        anyChanged = true;
                    }
                }

                if (anyChanged)
                {
                    _buildingTransformationStorage.SaveData();
                }
            }
        }

        public void SelectMatrix()
        {
            var matrix = _buildingTransformationStorage.SelectBuildingMatrix(SelectedBuilding);
            // A null result keeps the current matrix, but both notifications are still raised.
            if (matrix != null)
            {
                SelectedTransformMatrix = matrix;
            }

            OnPropertyChanged(nameof(SelectedTransformMatrix));
            OnPropertyChanged(nameof(TransformMatrices));
        }

        public IBuildingModelBuilding? SelectedBuilding
        {
            get => _selectedBuilding;
            private set
            {
                // The field must be set first so TransformMatrices and UpdateText below use the
                // new building.
                _selectedBuilding = value;
                // If several matrices are marked, the first wins and the setter clears the others;
                // if none is marked, the building keeps its own SelectedTransformMatrix.
                var matrix = TransformMatrices.FirstOrDefault(m => m.LastUsed);
                if (matrix != null)
                {
                    SelectedTransformMatrix = matrix;
                }

                UpdateText();
                OnPropertyChanged(nameof(SelectedBuildingIndex));
                OnPropertyChanged("SelectedStorey");
                OnPropertyChanged(nameof(AllFloorModelForSelectedBuilding));
                OnPropertyChanged(nameof(SelectedTransformMatrix));
                OnPropertyChanged(nameof(TransformMatrices));
            }
        }

        /// <summary>
        /// Requires a selected building, since the dictionary is indexed with it.
        /// </summary>
        public AllFloorsSelectionModel AllFloorModelForSelectedBuilding => _buildingFloorsModel[SelectedBuilding!];

        public IEnumerable<IBuildingModelFloorWrapper> SelectedFloors => SelectedBuilding == null
            ? Enumerable.Empty<IBuildingModelFloorWrapper>()
            : AllFloorModelForSelectedBuilding.Floors.Where(floor => floor.IsChecked.HasValue && floor.IsChecked.Value)
            .Select(floor => floor.Floor);

        public bool IsAnySelectedFloors => SelectedFloors.Any();

        public string? SelectedFloorsString
        {
            get => _selectedFloorString;

            set
            {
                _selectedFloorString = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsAnySelectedFloors));
            }
        }

        /// <summary>
        /// Nothing here watches the floor checkboxes, so this must be called after they change to
        /// refresh the text and IsAnySelectedFloors.
        /// </summary>
        public void UpdateText()
        {
            if (!SelectedFloors.Any())
            {
                SelectedFloorsString = CaeProjectLocalizationDictionary.НеВыбраны.GetLocalizedString();
                return;
            }

            // Example: 3 of 3 floors checked gives the Все string; 2 of 3 falls through to the
            // list.
            if (SelectedFloors.Count() == SelectedBuilding!.Floors.Count())
            {
                SelectedFloorsString = CaeProjectLocalizationDictionary.Все.GetLocalizedString();
                return;
            }

            // Example: checked floors whose RoomFloor values are 1 and 2 give "1, 2".
            var floorNames = SelectedFloors.Select(floor => floor.FloorContour.RoomFloor.ToString()).ToList();
            SelectedFloorsString = string.Join(", ", floorNames);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
