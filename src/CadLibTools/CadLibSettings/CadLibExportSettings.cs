/*
 * Holds the settings for one CadLib export (coordinate grid, building, system, catalog and
 * category) and exposes them to a property grid with dropdown lists. Two injected services supply
 * the data: the grid manager gives grid names, origin, axes and id, and the BIM service gives
 * buildings, systems per building, floors and catalogs. Choosing a grid name copies that grid's
 * origin and axes into read-only properties and its id into GridId. Choosing a building or system
 * writes both onto the floors of the BIM model and remaps each floor by name. The nested
 * converters fill the dropdowns by reading value lists from the settings object being edited.
 */
using CadLibTools.BimModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Reflection = Prisarix.Reflection;

namespace CadLibTools.CadLibSettings
{
    /// <summary>
    /// Класс, хранящий настройки экспорта из CWCadLib
    /// </summary>
    public sealed class CadLibExportSettings
    {
        private readonly ICwCadLibGridManager _grids;
        private readonly ICwCadLibBIM _bim;
        private string _cadLibGrid = string.Empty;
        private string _buildingName = string.Empty;
        private string _systemName = string.Empty;
        private string _catalogName = string.Empty;
        /// <summary>
        /// Category starts as MEP and its setter ignores empty values, so it is never empty.
        /// </summary>
        private string _categoryName = "MEP";

        /// <summary>
        /// Конструктор
        /// </summary>
        public CadLibExportSettings(ICwCadLibGridManager grids, ICwCadLibBIM bim, CadLibBimModel bimModel)
        {
            _grids = grids;
            _bim = bim;
            // BimModel must be assigned before the building and system setters below run, because
            // ReloadFloorsData reads BimModel.Floors.
            BimModel = bimModel;

            // The first building is picked by default before the system, because the system list
            // depends on the chosen building.
            var defBuilding = BuildingValues.FirstOrDefault();
            // When the service returns no buildings, BuildingName stays empty and no floor
            // remapping happens here.
            if (!string.IsNullOrEmpty(defBuilding))
                BuildingName = defBuilding;

            // The system list is read for the building chosen just above. For example, buildings A
            // and B give BuildingName A, then the systems of A. Setting SystemName runs
            // ReloadFloorsData a second time, so the floors end up with both names.
            var defSystem = SystemValues.FirstOrDefault();
            if (!string.IsNullOrEmpty(defSystem))
                SystemName = defSystem;

        }
        public CadLibBimModel BimModel { get; }
        /// <summary>
        /// Starts empty and is replaced by ReloadFloorsData with the floor names of the current
        /// building.
        /// </summary>
        public List<string> CadLibFloors { get; set; } = new List<string>();
        /// <summary>
        /// Stays -1 until CadLibGrid is set to a name other than the current one. The field starts
        /// empty, so choosing the empty entry first returns early and leaves -1.
        /// </summary>
        public int GridId { get; private set; } = -1;


        #region Активная подсистема



        [PropertyOrder(0)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.CadLibGrid,
            Category = CadModelLocalizationDictionary.ExportParams)]
        [TypeConverter(typeof(CadLibGridValuesConverter))]
        public string CadLibGrid
        {
            get => _cadLibGrid;
            set
            {
                // Grid origin and axes are loaded only when the name actually changes.
                if (_cadLibGrid == value) return;
                _cadLibGrid = value;
                // These default to the world origin and unit axes and are then filled in for the
                // named grid.
                Point3d origin = new Point3d(0, 0, 0);
                Point3d axiesX = new Point3d(1, 0, 0);
                Point3d axiesY = new Point3d(0, 1, 0);
                Point3d axiesZ = new Point3d(0, 0, 1);
                // The locals are passed by ref, so the manager can overwrite them. Anything it
                // leaves untouched keeps the default set above.
                _grids.GetGridData(_cadLibGrid, ref origin, ref axiesX, ref axiesY, ref axiesZ);
                Origin = origin;
                AxiesX = axiesX;
                AxiesY = axiesY;
                AxiesZ = axiesZ;
                // The id is looked up separately, by the same name as the grid data.
                GridId = _grids.GetGridId(_cadLibGrid);
            }
        }


        public List<string> GridValues
        {
            get
            {
                List<string> grids = new List<string>();
                // The manager fills the list passed in. A new list is built on every read, so the
                // dropdown reflects the current grids. For example, grids G1 and G2 give the list
                // empty, G1, G2.
                _grids.GetGrids(grids);
                // An empty first entry lets the user choose no grid.
                grids.Insert(0, string.Empty);
                return grids;
            }
        }

        /// <summary>
        /// ReadOnly applies only in the property grid. The value is written by the CadLibGrid
        /// setter.
        /// </summary>
        [PropertyOrder(1)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.Origin,
            Category = CadModelLocalizationDictionary.ExportParams, ReadOnly = true)]
        public Point3d Origin { get; set; } = new Point3d(0, 0, 0);

        [PropertyOrder(2)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.AxiesX,
            Category = CadModelLocalizationDictionary.ExportParams, ReadOnly = true)]
        public Point3d AxiesX { get; set; } = new Point3d(1, 0, 0);

        [PropertyOrder(3)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.AxiesY,
            Category = CadModelLocalizationDictionary.ExportParams, ReadOnly = true)]
        public Point3d AxiesY { get; set; } = new Point3d(0, 1, 0);

        [PropertyOrder(4)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.AxiesZ,
            Category = CadModelLocalizationDictionary.ExportParams, ReadOnly = true)]
        public Point3d AxiesZ { get; set; } = new Point3d(0, 0, 1);

        /// <summary>
        /// Order -1 places the building above the system in its category.
        /// </summary>
        [PropertyOrder(-1)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.Building,
            Category = CadModelLocalizationDictionary.Cwkabel)]
        [TypeConverter(typeof(BuildingValuesConverter))]
        public string BuildingName
        {
            get => _buildingName;
            set
            {
                if (_buildingName == value)
                    return;
                _buildingName = value;
                // Changing the building or the system rewrites the floor mapping on every model
                // floor.
                ReloadFloorsData();
            }
        }
        /// <summary>
        /// Queried from the BIM service on each read. It is used by the constructor and by
        /// BuildingValuesConverter.
        /// </summary>
        private List<string> BuildingValues => _bim.GetBuildings();

        [PropertyOrder(0)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.System,
            Category = CadModelLocalizationDictionary.Cwkabel)]
        [TypeConverter(typeof(SystemValuesConverter))]
        public string SystemName
        {
            get => _systemName;
            set
            {
                if (_systemName == value)
                    return;
                _systemName = value;
                ReloadFloorsData();
            }
        }
        /// <summary>
        /// Depends on BuildingName, so this list changes with the building. The BuildingName setter
        /// does not change SystemName.
        /// </summary>
        private List<string> SystemValues => _bim.GetSystems(BuildingName);



        [PropertyOrder(0)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.Catalog,
            Category = CadModelLocalizationDictionary.ConnectorsInstallation)]
        [TypeConverter(typeof(CatalogValuesConverter))]
        public string CatalogName
        {
            get => _catalogName;
            set
            {
                if (_catalogName == value)
                    return;
                // Unlike building and system, changing the catalog leaves the floor mapping
                // unchanged.
                _catalogName = value;
            }
        }
        /// <summary>
        /// The catalog list does not depend on the chosen building.
        /// </summary>
        private List<string> CatalogValues => _bim.GetCatalogs();
        private List<string> SectionValues => new List<string>();

        /// <summary>
        /// Defaults to true.
        /// </summary>
        [PropertyOrder(2)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.ClearPrevData, Category = CadModelLocalizationDictionary.ConnectorsInstallation)]
        public bool ClearPrevData { get; set; } = true;

        /// <summary>
        /// Order 1 places the category between the catalog (0) and ClearPrevData (2) in the same
        /// category.
        /// </summary>
        [PropertyOrder(1)]
        [Reflection.Property(Text = CadModelLocalizationDictionary.SelecrCategoryName, Category = CadModelLocalizationDictionary.ConnectorsInstallation)]
        public string CategoryName
        {
            get => _categoryName;
            set
            {
                // Null or empty input is ignored and the previous category is kept.
                if (!string.IsNullOrEmpty(value))
                    _categoryName = value;
            }
        }

        #endregion

        #region Converters

        /// <summary>
        /// Each converter only supplies the list. GetValues receives the settings object being
        /// edited and reads its private list property, which a nested class is allowed to access.
        /// </summary>
        private sealed class CadLibGridValuesConverter : ValueListConverter<CadLibExportSettings, string>
        {
            protected override List<string> GetValues(CadLibExportSettings settings)
            {
                return settings.GridValues;
            }
        }

        private sealed class BuildingValuesConverter : ValueListConverter<CadLibExportSettings, string>
        {
            protected override List<string> GetValues(CadLibExportSettings settings)
            {
                return settings.BuildingValues;
            }
        }

        private sealed class SystemValuesConverter : ValueListConverter<CadLibExportSettings, string>
        {
            protected override List<string> GetValues(CadLibExportSettings settings)
            {
                return settings.SystemValues;
            }
        }
        private sealed class CatalogValuesConverter : ValueListConverter<CadLibExportSettings, string>
        {
            protected override List<string> GetValues(CadLibExportSettings settings)
            {
                return settings.CatalogValues;
            }
        }

        #endregion

        #region Инфраструктура


        /// <summary>
        /// Every model floor takes the current building and system, and maps to the same-named
        /// database floor or to empty when the building has no such floor.
        /// </summary>
        private void ReloadFloorsData()
        {
            // The list must be refreshed before the floor mapping below, because the Contains
            // check reads it.
            CadLibFloors = _bim.GetFloors(BuildingName);
            BimModel.Floors.Values.ForEach(floor => floor.CadLibBuilding = BuildingName);
            BimModel.Floors.Values.ForEach(floor => floor.CadLibSystem = SystemName);
            // Matching uses exact string equality. For example, database floors 1 and 2 with model
            // floors 1 and 3 map floor 1 to 1 and floor 3 to empty.
            BimModel.Floors.Values.ForEach(floor => floor.CadLibFloor = CadLibFloors.Contains(floor.Floor) ? floor.Floor : string.Empty);
        }

        #endregion
    }
}
