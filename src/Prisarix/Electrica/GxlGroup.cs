/*
 * Models one electrical load group, shown both as an editable property set and as a table row. Its
 * category decides which demand-factor tables are offered, and the chosen table or a user Kc feeds
 * the load calculation. Setting GxCategory clears the cached table and picks TableId automatically
 * when the category yields a single table; KcTable then resolves lazily from TableId through the
 * platform table service. GetUserKc takes Kc from a fixed value or from one of two user tables,
 * which are parsed from their stored strings on first use. TablePropSelector lets the editor
 * choose a table, showing a grid of SpTableWraper rows when there is more than one candidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.TableService;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Gx;
using static Prisarix.ObjectLib.ESN.Gx.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.SP130.Enums;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.ObjectLib.SP130.Tables;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Gx.PropertyVisible;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The two user table helpers and the cached table are NonSerialized; OnDeserialized rebuilds
    /// the helpers, and KcTable re-resolves the table from TableId.
    /// </summary>
    [Serializable]
    public sealed class GxlGroup : IGxlGroup, INamedTable
    {
        private int _index;

        [Reflection.PropertyOrder(100)]
        [Reflection.Property(Visible = false, ReadOnly = true, Category = PlatformLocalizationDictionary.PropertyCategory, Text = ElsLocalizationDictionary.PropRowNumber)]
        [Reflection.ColumnInfo(ColumnNumber = 1, Visible = false, Width = 8, Name = "№")]
        public int Index
        {
            get { return _index; }
            // Values below 1 are stored as 1, so 0 or -5 both become row number 1.
            set { _index = value < 1 ? 1 : value; }
        }

        private string _name = string.Empty;

        [Reflection.ColumnInfo(Name = "Название", Text = PlatformLocalizationDictionary.GroupName, Width = 45, ColumnNumber = 2, ReadOnly = true)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [Reflection.PropertyOrder(101)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = PlatformLocalizationDictionary.GroupName)]
        public string PropName
        {
            get { return Name; }
            set { Name = value; }
        }

        private ElObjCategory _gxCategory;

        [Reflection.PropertyOrder(102)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = PlatformLocalizationDictionary.PropCategoryName)]
        [Reflection.ColumnInfo(ColumnNumber = 3, Width = 25, Name = "Категория", Text = PlatformLocalizationDictionary.PropCategoryName, ReadOnly = true)]
        public ElObjCategory GxCategory
        {
            get { return _gxCategory; }
            set
            {
                // Assigning the current category returns early, so a TableId already chosen is not
                // reset by an assignment that changes nothing.
                if (value == _gxCategory) {
                    return;
                }
                _gxCategory = value;
                // A new category drops the cached table and recomputes TableId, because a table of
                // the old category may not belong to the new one.
                SetDefaultTable();
            }
        }

        [Reflection.ColumnInfo(ColumnNumber = 4, Text = ElsLocalizationDictionary.TableName, ReadOnly = true)]
        public string TableName
        {
            // Reads through KcTable, so the first access may resolve the table from TableId via
            // the table service.
            get { return KcTable.TableName; }
        }

        private SpTableEnum _curTable;

        /// <summary>
        /// Stored separately from _table; setting it directly does not clear a table already cached
        /// by KcTable.
        /// </summary>
        public SpTableEnum TableId
        {
            get { return _curTable; }
            set { _curTable = value; }
        }

        [Reflection.PropertyOrder(103)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = ElsLocalizationDictionary.TableName, EditorType = typeof(Kit.Editors.SelectObjectEditor<TablePropSelector>))]
        [System.Xml.Serialization.XmlIgnore]
        public object TableProp
        {
            get { return KcTable; }
            set
            {
                // Null clears the selection, leaving no table id and the NotAssignedTable
                // placeholder.
                if (value == null) {
                    _curTable = SpTableEnum.None;
                    _table = NotAssignedTable.Instance;
                    return;
                }

                // Any value becomes the cached table, but TableId follows only when the value is a
                // record container; otherwise TableId keeps its previous value.
                _table = value as ICaeColumnInfoTable;
                var container = value as IElectricalRecordContainer;
                if (container != null)
                    _curTable = container.SpTable;
            }
        }

        [Reflection.PropertyOrder(104)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = ElsLocalizationDictionary.PropLocationUseCosPhi)]
        [Reflection.ColumnInfo(ColumnNumber = 5, Name = "UseCos", Width = 12, Text = ElsLocalizationDictionary.PropLocationUseCosPhi, ReadOnly = true)]
        public bool UseCos { get; set; }

        [Reflection.PropertyOrder(105)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = "Cos")]
        [Kit.Reflection.DynamicPropertyFilter(typeof(IsUseCos))]
        public double CosPhi
        {
            get { return _cosPhi; }
            // Out-of-range values fall back to 1 instead of being clamped to the edge: 1.2 becomes
            // 1, 0 or -0.5 become 1, and 0.85 is kept.
            set
            {
                _cosPhi = value;
                if (value > 1)
                    _cosPhi = 1;
                if (value <= 0)
                    _cosPhi = 1;
            }
        }

        [Reflection.ColumnInfo(ColumnNumber = 6, Name = "CosPhiPrp", Text = "Cos", Width = 10, ReadOnly = true)]
        public string CosPhiPrp
        {
            get {
                // Shows the factor rounded to two decimals, so 0.857 displays as 0.86; a dash is
                // shown when UseCos is off.
                return  UseCos ? DoubleParser.ToString(Math.Round(CosPhi, 2), null) : "-";
            }
        }


        /// <summary>
        /// Returns the demand factor for deviceCount devices with installed power instPower, chosen
        /// by UserKcType: the fixed Kc, a lookup in the device-count table or a lookup in the power
        /// table. Either lookup first loads both tables from their strings if that has not happened
        /// yet. An unknown method throws ArgumentOutOfRangeException, and a lookup result of zero
        /// or less is replaced by 1.
        /// </summary>
        public double GetUserKc(int deviceCount, double instPower)
        {
            double kc;
            switch (UserKcType)
            {
                case SpTableMethod.AsExactKc:
                    kc = Kc;
                    break;
                case SpTableMethod.AsDeviceCountTable:
                    LoadUserKcTableData();
                    kc = _userKcTable.GetValue(deviceCount);
                    break;
                case SpTableMethod.AsDevicePowerTable:
                    LoadUserKcTableData();
                    kc = _userPowerKcTable.GetValue(instPower);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (kc <= 0)
                kc = 1;

            return kc;
        }

        /// <summary>
        /// Stored text of the device-count Kc table, parsed into _userKcTable by
        /// LoadUserKcTableData or by the UserKcTable getter.
        /// </summary>
        public string UserKcTableData { get; set; } = string.Empty;

        public string UserKcPowerTableData { get; set; } = string.Empty;

        /// <summary>
        /// Created in both constructors and again in OnDeserialized, because NonSerialized fields
        /// are null after binary deserialization.
        /// </summary>
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        private TUserKcTable _userKcTable;

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        private TUserPowerKcTable _userPowerKcTable;

        /// <summary>
        /// Set once both tables are parsed and reset only by OnDeserialized, so GetUserKc does not
        /// read the strings again, while the UserKcTable and UserKcPowerTable getters reload the
        /// same instances on every read.
        /// </summary>
        private bool _isUserKcDataLoaded;

        [Reflection.PropertyOrder(106)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = ElsLocalizationDictionary.PropLocationUseKc)]
        [Reflection.ColumnInfo(ColumnNumber = 7, Name = "UseKc", Width = 12, Text = ElsLocalizationDictionary.PropLocationUseKc, ReadOnly = true)]
        public bool UseKc { get; set; }

        [Reflection.PropertyOrder(107)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = Sp130LocalizationDictionary.PropUserKcType)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(IsUseKc))]
        [Reflection.ColumnInfo(ColumnNumber = 3, Width = 25, Name = "Категория", Text = PlatformLocalizationDictionary.PropCategoryName, ReadOnly = true)]
        public SpTableMethod UserKcType { get; set; }

        /// <summary>
        /// Starting at 1 means no reduction until a value is set.
        /// </summary>
        private double _kc = 1;

        [Reflection.PropertyOrder(108)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = "Kc")]
        [Kit.Reflection.DynamicPropertyFilter(typeof(IsUseKcAsExactKc))]
        public double Kc
        {
            get
            {
                // The getter repeats the setter's range check, so a stored value outside (0, 1]
                // still reads as 1.
                if (_kc <= 0 || _kc > 1)
                    return 1;
                return _kc;
            }
            set
            {
                // Values outside (0, 1] are stored as 1: 1.5 or 0 both become 1, and 0.7 is kept.
                if (value <= 0 || value > 1)
                {
                    _kc = 1;
                    return;
                }
                _kc = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Reflection.PropertyOrder(109)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(IsUseKcAsDeviceCountTable))]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = Sp130LocalizationDictionary.PropUserKcTable, EditorType = typeof(Kit.Editors.SelectObjectEditor<UserKcTableSelector>))]
        public TUserKcTable UserKcTable
        {
            get
            {
                // Parses UserKcTableData again on every read, so the editor always shows the
                // current string contents.
                _userKcTable.LoadFrom(UserKcTableData);
                return _userKcTable;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Reflection.PropertyOrder(110)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(IsUseKcAsDevicePowerTable))]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Text = Sp130LocalizationDictionary.PropUserKcTable, EditorType = typeof(Kit.Editors.SelectObjectEditor<UserKcTableSelector>))]
        public TUserPowerKcTable UserKcPowerTable
        {
            get
            {
                // Same reload-on-read rule as UserKcTable, using UserKcPowerTableData.
                _userPowerKcTable.LoadFrom(UserKcPowerTableData);
                return _userPowerKcTable;
            }
            set
            {
            }
        }

        /// <summary>
        /// Parses both user tables together, so one load serves either lookup method in GetUserKc.
        /// </summary>
        private void LoadUserKcTableData()
        {
            if (_isUserKcDataLoaded) {
                return;
            }
            _userKcTable.LoadFrom(UserKcTableData);
            _userPowerKcTable.LoadFrom(UserKcPowerTableData);
            _isUserKcDataLoaded = true;
        }

        [Reflection.PropertyOrder(111)]
        [Reflection.Property(Category = PlatformLocalizationDictionary.PropertyCategory, Description = ElsLocalizationDictionary.PropLocationUseOnInputToBuildingTooltip, Text = ElsLocalizationDictionary.PropLocationUseOnInputToBuilding)]
        [Reflection.ColumnInfo(ColumnNumber = 8, Name = "UseOnInputToBuilding", Width = 12, Text = ElsLocalizationDictionary.PropLocationUseOnInputToBuilding, ReadOnly = true)]
        public bool UseOnInputToBuilding
        {
            get { return _useOnEnter; }
            set { _useOnEnter = value; }
        }

        /// <summary>
        /// A new group starts with UseOnInputToBuilding switched on.
        /// </summary>
        private bool _useOnEnter = true;

        [Reflection.ColumnInfo(ColumnNumber = 9, Name = "Kc", Text = "Kc", Width = 10, ReadOnly = true)]
        public string KcPrp
        {
            get {
                // Same display rule as CosPhiPrp, applied to the range-checked Kc.
                return  UseKc ? DoubleParser.ToString(Math.Round(Kc, 2), null) : "-";
            }
        }

        /// <summary>
        /// XML serialization needs this parameterless constructor; like the other constructor, it
        /// binds both user table helpers to this group.
        /// </summary>
        public GxlGroup()
        {
            Name = string.Empty;
            _userKcTable = new TUserKcTable(this);
            _userPowerKcTable = new TUserPowerKcTable(this);
        }

        public GxlGroup(int index, string name)
        {
            Index = index;
            // A null name becomes empty, so ToString returns no null for a group built here.
            Name = name ?? string.Empty;
            _userKcTable = new TUserKcTable(this);
            _userPowerKcTable = new TUserPowerKcTable(this);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            _userKcTable = new TUserKcTable(this);
            _userPowerKcTable = new TUserPowerKcTable(this);
            _isUserKcDataLoaded = false;
        }

        /// <summary>
        /// Maps the category to the tables the user may choose from. Several categories share one
        /// fixed table. AirConditional, HomeAppliances, Medical, MaintenanceService and
        /// FireProtection return the shared EmptyTableList, which holds only NotAssignedTable. Any
        /// category not listed returns an empty list.
        /// </summary>
        public List<ICaeColumnInfoTable> GetTables()
        {
            switch (GxCategory)
            {
                case ElObjCategory.Light:
                    return new LightSpTables().Tables;
                case ElObjCategory.Socket:
                    return new SocketSpTables().Tables;
                case ElObjCategory.Kitchen:
                    return new List<ICaeColumnInfoTable> { TableService.P6_5 };
                case ElObjCategory.AirConditional:
                case ElObjCategory.HomeAppliances:
                case ElObjCategory.Medical:
                    return EmptyTableList;
                case ElObjCategory.Flat:
                    return new FlatSpTables().Tables;
                case ElObjCategory.Lift:
                    return new LiftSpTables().Tables;
                case ElObjCategory.ПС:
                    return new List<ICaeColumnInfoTable> { TableService.T6_9_1 };
                case ElObjCategory.ВР:
                    return new List<ICaeColumnInfoTable> { TableService.T6_9_1 };
                case ElObjCategory.Горячее_водоснабжение:
                    return new List<ICaeColumnInfoTable> { TableService.T6_9_1 };
                case ElObjCategory.Теплоснабжение:
                    return new List<ICaeColumnInfoTable> { TableService.T6_8 };
                case ElObjCategory.Вентиляция:
                    return new List<ICaeColumnInfoTable> { TableService.T6_9_1 };
                case ElObjCategory.Dishwash:
                    return new DishWasherSpTables().Tables;
                case ElObjCategory.Laundry:
                    return new List<ICaeColumnInfoTable> { TableService.T6_9 };
                case ElObjCategory.PowerOther:
                    return new PowerOtherSpTables().Tables;
                case ElObjCategory.MaintenanceService:
                case ElObjCategory.FireProtection:
                    return EmptyTableList;
                default:
                    return new List<ICaeColumnInfoTable>();
            }
        }

        /// <summary>
        /// The three table-less categories are valid as they are; any other group needs a table id
        /// or UseKc switched on.
        /// </summary>
        public bool IsValid
        {
            get
            {
                switch (GxCategory)
                {
                    case ElObjCategory.AirConditional:
                    case ElObjCategory.HomeAppliances:
                    case ElObjCategory.Medical:
                        return true;
                    default:
                        return (TableId != SpTableEnum.None || UseKc);
                }
            }
        }

        [NotNull]
        private ITableService _tableService;

        /// <summary>
        /// Resolved from the platform on first use and kept afterwards.
        /// </summary>
        private ITableService TableService => _tableService ?? (_tableService = CwPlatform.ResolveNotNull<ITableService>());

        [NonSerialized]
        private ICaeColumnInfoTable _table;

        private double _cosPhi = 1;

        public ICaeColumnInfoTable KcTable
        {
            // Lazily resolves and caches the table for TableId; SetDefaultTable and TableProp
            // replace or clear this cache.
            get { return _table ?? (_table = TableService.GetTable(TableId)); }
        }

        /// <summary>
        /// A one-item list, so TablePropSelector.Select and SelectCurrentTableIfSingleTable treat
        /// it as a single choice and show no dialog.
        /// </summary>
        public static readonly List<ICaeColumnInfoTable> EmptyTableList = new List<ICaeColumnInfoTable> { NotAssignedTable.Instance };

        private void SetDefaultTable()
        {
            _table = null;
            SelectCurrentTableIfSingleTable();
        }

        private void SelectCurrentTableIfSingleTable()
        {
            // Sets TableId only when exactly one candidate exists and it is a record container.
            // For example, Kitchen yields only P6_5, whose SpTable is taken if that table is a
            // container; a category with several or no tables gets None.
            var tablesList = GetTables();
            var single = tablesList.Count == 1 ? tablesList[0] : null;
            TableId = single is IElectricalRecordContainer ? (single as IElectricalRecordContainer).SpTable : SpTableEnum.None;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Wraps a table so the selector grid shows its TableName and Description as columns 1 and 2.
    /// </summary>
    internal class SpTableWraper
    {
        public SpTableWraper(ICaeColumnInfoTable table)
        {
            Table = table;
        }

        public ICaeColumnInfoTable Table { get; }

        [Reflection.ColumnInfo(Name = "Description", Text = CaeModelLocalizationDictionary.Table, ColumnNumber = 2, Width = 3, ReadOnly = true)]
        public string Description
        {
            get { return Table.Description; }
        }

        [Reflection.ColumnInfo(Name = "TableName", Text = KitLocalizationDictionary.CommonColumnTriple, ColumnNumber = 1, Width = 1, ReadOnly = true)]
        public string TableName
        {
            get { return Table.TableName; }
        }
    }

    public class TablePropSelector : Kit.Editors.ISelectObjectEditorSelector
    {
        public TablePropSelector([NotNull] IGxlGroup gxlGroup)
        {
            // Rejects a null group here, so Select can use _gxlGroup without checks.
            Guard.ThrowIf.Argument.IsNull(gxlGroup, nameof(gxlGroup));
            _gxlGroup = gxlGroup;
        }

        public object Select()
        {
            var tableList = _gxlGroup.GetTables();
            // A single candidate is returned without a dialog; any other count, including zero,
            // opens the grid.
            return tableList.Count == 1 ? tableList[0] : UserQueryTable(tableList);
        }

        /// <summary>
        /// Shows a modal grid of the candidates. Closing it with nothing selected, or with a
        /// non-wrapper selection, yields NotAssignedTable rather than null. The selection is read
        /// before the form is disposed.
        /// </summary>
        private static ICaeColumnInfoTable UserQueryTable([NotNull] IEnumerable<ICaeColumnInfoTable> tableList)
        {
            SpTableWraper tableWraper;
            using (var selector = new DataGridObjectSelectorForm(ElsLocalizationDictionary.PlatSelectorTableCwtCaption.GetLocalizedString(), null))
            {
                var dataSource = new List<SpTableWraper>(tableList.Select(table => new SpTableWraper(table)));
                selector.DataGrid.SetData(typeof(SpTableWraper), dataSource);
                selector.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                if (selector.DataGrid.SelectedObject == null)
                    return NotAssignedTable.Instance;
                tableWraper = selector.DataGrid.SelectedObject as SpTableWraper;
            }
            if (tableWraper == null)
                return NotAssignedTable.Instance;
            return tableWraper.Table;
        }

        private readonly IGxlGroup _gxlGroup;
    }
}
