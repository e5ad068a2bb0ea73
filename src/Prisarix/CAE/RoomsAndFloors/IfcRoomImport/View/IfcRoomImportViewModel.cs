/*
 * Keeps the floor choice for the IFC room import dialog. Storeys from all building views are
 * collected into a dictionary keyed by their string form, the keys are exposed as Floors, and the
 * ImportStoreyItem for the selected floor is built on first request and cached. Only
 * SelectedFloorName raises PropertyChanged, so the window reads CurrentStorey itself after a
 * selection change.
 */
using JetBrains.Annotations;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport.View
{
    public sealed class IfcRoomImportViewModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly IReadOnlyList<IBuildingView> _buildingViews;
        private string _selectedFloorName;
        private readonly Dictionary<string, IBuildingStoreyView> _storeys = [];
        /// <summary>
        /// Caches one item per floor name, so returning to a floor gives back the same item
        /// instance with the state it had.
        /// </summary>
        private readonly Dictionary<string, ImportStoreyItem> _floors = [];
        #endregion
        #region Constructors

        public IfcRoomImportViewModel(IReadOnlyList<IBuildingView> buildingViews, string selectedFloorName, string operationTitleName)
        {
            Guard.ThrowIf.Argument.IsNull(buildingViews);
            _buildingViews = buildingViews;
            OkButtonTitle = operationTitleName;
            FillFloors();
            // An unknown requested floor falls back to the first floor; with no floors at all the
            // selection is null and so is CurrentStorey.
            SelectedFloorName = Floors.Contains(selectedFloorName) ? selectedFloorName : Floors.FirstOrDefault();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Storeys with the same string form collapse into one entry: if two buildings each have a
        /// storey whose ToString is "Level 1", only the first one met is kept.
        /// </summary>
        private void FillFloors()
        {
            _buildingViews
                .SelectMany(b => b.Floors)
                .ToList()
                .ForEach(f =>
                {
                    if (!_storeys.ContainsKey(f.ToString()))
                    {
                        _storeys.Add(f.ToString(), f);
                    }
                });
        }

        #endregion

        #region Properties

        /// <summary>
        /// A new list is built on every read.
        /// </summary>
        public IReadOnlyList<string> Floors => _storeys.Keys.ToList();

        public ImportStoreyItem CurrentStorey
        {
            get
            {
                if (SelectedFloorName is null)
                {
                    return null;
                }

                // The selected name must be a key of _storeys, since the setter does not check it
                // and the indexer below throws for an unknown name.
                if (!_floors.TryGetValue(SelectedFloorName, out var currentStorey))
                {
                    currentStorey = new ImportStoreyItem(_storeys[SelectedFloorName]);
                    _floors.Add(SelectedFloorName, currentStorey);
                }

                return currentStorey;
            }
        }

        public string OkButtonTitle { get; }

        public string SelectedFloorName
        {
            get => _selectedFloorName;
            set
            {
                // Raises PropertyChanged even when the value is unchanged.
                _selectedFloorName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns the same item as CurrentStorey and raises no change notification of its own.
        /// </summary>
        public ImportStoreyItem SelectedStorey => CurrentStorey;

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
