/*
 * Defines a hidden, obsolete rail-board record for the equipment database and a converter that
 * migrates every stored rail board into a DbElBoard record. The DbConverter attribute ties the
 * record type to DbElRailBoardShellBanConverter. The converter first resets an old-id to new-id
 * map kept under DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe for this type. It then
 * walks the rail boards and builds a board from each one, copying fields in SetParams and
 * SetSizes. It removes each migrated rail board and records which new board id replaced which old
 * id. All edits sit between BeginUpdateTypedSources and EndUpdateTypedSources, and progress is
 * reported through a progress shower.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using DbBoardConverter = Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

/// <summary>
/// Kept so stored rail-board data can still be read and converted; Visible = false keeps the type
/// out of the visible type lists.
/// </summary>
[Obsolete]
[DataType(Name = "ElRailBoard", Text = ElsLocalizationDictionary.RailBoards, Category = ElsLocalizationDictionary.Switchgears, Visible = false)]
[DbConverter(typeof(DbElRailBoardShellBanConverter))]
public sealed class DbElRailBoard : DbObject, IPropertyGridImageProvider, IUrlProvider, BrineRiaExplosionSafeProvider
{
    /// <summary>
    /// Stores the argument in a static property, so every instance shares one value and the latest
    /// call replaces the earlier one.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject EmptyObjRef { get; private set; }

    #region Params

    /// <summary>
    /// Objects group under their series text, so an empty series gives an empty category.
    /// </summary>
    public override string Category => DbSeries;

    #region General

    [DataFieldPrimitive(Name = "Name", Text = Prisarix.PlatformLocalizationDictionary.Name, Main = true,
        Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(100)]
    public override string DbName { get; set; } = string.Empty;

    /// <summary>
    /// Category reads this value, so writes go through SetCategoryChangedValue instead of a plain
    /// field store.
    /// </summary>
    [DataFieldPrimitive(Name = "Series", Text = Prisarix.PlatformLocalizationDictionary.Series,
        Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(101)]
    public string DbSeries
    {
        get => _dbSeries;
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }
    private string _dbSeries = string.Empty;

    [DataFieldPrimitive(Name = "Description", Text = Prisarix.PlatformLocalizationDictionary.Description,
        Category = PlatformLocalizationDictionary.General,
        EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor), MaxLength = 4096)]
    [PropertyOrder(102)]
    public string DbDescription { get; set; } = string.Empty;

    [DataFieldPrimitive(Name = "SpecDescription", Text = Prisarix.PlatformLocalizationDictionary.SpecDescription,
        Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(103)]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// Falls back to the name when the spec description is null or empty: spec "" with name "RB-1"
    /// gives "RB-1", while spec "RB-1 board" gives "RB-1 board".
    /// </summary>
    [SpecField(Text = Prisarix.PlatformLocalizationDictionary.SpecDescription)]
    public string DbSpecDescriptionOrDbName => String.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription;

    [DataFieldPrimitive(
        Text = Prisarix.PlatformLocalizationDictionary.УказательПоКлассификации,
        Category = PlatformLocalizationDictionary.Classification)]
    [PropertyOrder(500)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    [DataFieldPrimitive(Name = "DbDocument", Text = Prisarix.PlatformLocalizationDictionary.Document,
        Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(104)]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// Unlike the string fields above it, this one has no initializer and starts as null;
    /// Manufacturer and Url do the same.
    /// </summary>
    [DataFieldPrimitive(Name = "Code", Text = Prisarix.PlatformLocalizationDictionary.Code,
        Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(105)]
    public string DbCode { get; set; }

    [DataFieldPrimitive(Name = "Manufacturer", Text = Prisarix.PlatformLocalizationDictionary.Manufacturer,
        Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(106)]
    public string Manufacturer { get; set; }

    [DataFieldPrimitive(Name = "Url", Text = Prisarix.PlatformLocalizationDictionary.Url,
        Category = PlatformLocalizationDictionary.General, Description = PlatformLocalizationDictionary.Link,
        EditorType = typeof(Controls.UI.PropertyPage.Editors.UrlEditor))]
    [PropertyOrder(107)]
    public string Url { get; set; }

    [DataOldImageFieldName("DbImage")]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.General,
        MainImage = true, HasResetMenuItem = true)]
    [PropertyOrder(120)]
    public DbImages DbImageRef { get; set; }

    /// <summary>
    /// Yields null when no image object is assigned.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    public event EventHandler PropertyGridImageChanged;

    /// <summary>
    /// Sends this object as sender with empty arguments, and does nothing when there are no
    /// subscribers.
    /// </summary>
    private void InvokePropertyGridImageChanged() => PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);

    #endregion

    #region Wire

    /// <summary>
    /// Defaults to 220, while the current and short-circuit values start at 0.
    /// </summary>
    [DataFieldPrimitive(Name = "DbVoltage", Text = WireCommonLocalizationDictionary.RatedVoltageInV,
        Category = PlatformLocalizationDictionary.Electrical)]
    [PropertyOrder(200)]
    public double DbVoltage { get; set; } = 220;

    [DataFieldPrimitive(Name = "DbInom", Text = WireCommonLocalizationDictionary.NominalCurrentInA,
        Category = PlatformLocalizationDictionary.Electrical)]
    [PropertyOrder(201)]
    public double DbInom { get; set; }

    [DataFieldPrimitive(Name = "ShockIkz", Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA,
        Category = PlatformLocalizationDictionary.Electrical)]
    [PropertyOrder(202)]
    public double ShockIkz { get; set; }

    #endregion

    #region DbEnvironment

    [DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.Environment,
        DefaultValue = ElCableLeadEnum.LEAD_UP)]
    [PropertyOrder(300)]
    public ElCableLeadEnum CableLeadIn { get; set; }

    [DataFieldParent(Text = WireCommonLocalizationDictionary.DegreeOfProtection,
        Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [PropertyOrder(301)]
    public SafeDegree DbSafeDegree { get; set; }

    [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplSafe,
        Category = PlatformLocalizationDictionary.Environment, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
    [PropertyOrder(302)]
    public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

    /// <summary>
    /// Whether this row shows in the property grid is decided by the IsExplosionSafe filter type
    /// named in the attribute.
    /// </summary>
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.ExplosionSafety,
        Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [PropertyOrder(303)]
    public ExplodeSafeLevel ExplodeLevel { get; set; }

    [DataFieldParent(Text = WireCommonLocalizationDictionary.ClimaticExecution,
        Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
    [PropertyOrder(304)]
    public ClimateTable DbClimate { get; set; }

    /// <summary>
    /// Held as free text rather than a number, and copied to the new board unchanged.
    /// </summary>
    [DataFieldPrimitive(Name = "Mass", Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Environment)]
    [PropertyOrder(305)]
    public string Mass { get; set; }

    #endregion

    #region Sizes

    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Dimensions)]
    [PropertyOrder(400)]
    public double DbHeight { get; set; }

    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimensions)]
    [PropertyOrder(401)]
    public double DbWidth { get; set; }

    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Dimensions)]
    [PropertyOrder(402)]
    public double DbDepth { get; set; }

    /// <summary>
    /// The two mount dimensions are not carried over to the converted board; SetSizes copies only
    /// height, width and depth.
    /// </summary>
    [DataFieldPrimitive(Text = ElsLocalizationDictionary.MountHeightInMm,
        Category = PlatformLocalizationDictionary.Dimensions)]
    [PropertyOrder(403)]
    public double DbMountHeight { get; set; }

    [DataFieldPrimitive(Text = ElsLocalizationDictionary.MountWidthInMm,
        Category = PlatformLocalizationDictionary.Dimensions)]
    [PropertyOrder(404)]
    public double DbMountWidth { get; set; }

    #endregion

    #endregion
}

/// <summary>
/// Turns each DbElRailBoard record in a typed source into a new DbElBoard record in the same data
/// source and drops the old record.
/// </summary>
[Obsolete]
internal sealed class DbElRailBoardShellBanConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        // The map is replaced before the empty check, so even a source with no rail boards leaves
        // an empty dictionary for this type, and any earlier entries are discarded.
        DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElRailBoard)] = new Dictionary<int, int>();
        if (dataTypedSource.DataObjects.Count == 0)
        {
            return;
        }
        // The target table is looked up by type in the same data source that owns the rail boards.
        var boardTable = dataTypedSource.DataSource.DataTypedSources[typeof(DbElBoard)];
        var shower = CwPlatform.ResolveNotNull<IProgressShowerFactory>().CreateInstance(
            string.Format(LocalizationManager.Localize(ElsLocalizationDictionary.ConvertRailBoards), dataTypedSource.Text),
            dataTypedSource.DataObjects.Count);
        // Begin and End bracket all additions and removals made by the progress callback.
        dataTypedSource.DataSource.BeginUpdateTypedSources();
        shower.Start(state =>
        {
            state.ProgressHeaderText = string.Format(LocalizationManager.Localize(ElsLocalizationDictionary.ConvertRailBoards), dataTypedSource.Text);
            // The objects are copied to a separate list first, because RemoveDataObject changes
            // the source collection while the loop is still running.
            var list = new List<IDataObject>();
            list.AddRange(dataTypedSource.DataObjects);
            var i = 0;
            var n = list.Count;
            foreach (var dataObject in list)
            {
                state.ProgressText = dataObject.Text; 
                // Objects that are not rail boards are skipped and not counted, so the bar can
                // stop short of 100. With n = 4 and three rail boards, i ends at 3, giving 3 / 4 *
                // 100 = 75.
                if (dataObject.Object is DbElRailBoard railBoard)
                {
                    CreateNewBoard(railBoard, boardTable);
                    dataTypedSource.RemoveDataObject(dataObject);
                    i++;
                    // Dividing as double avoids integer division, which would give 0 until the
                    // last item. For example, 1 of 3 gives (int)33.33 = 33.
                    state.ProgressValue = (int)((double)i / n * 100.0);
                }
            }
        });
        dataTypedSource.DataSource.EndUpdateTypedSources();
    }

    /// <summary>
    /// The new record is created in the board table, filled, and saved. Only after that is the
    /// old-to-new id pair recorded, reading newBoard.DbId after SaveObject.
    /// </summary>
    private void CreateNewBoard(DbElRailBoard railBoard, IDataTypedSource boardTable)
    {
        var dataObject = boardTable.AddNewDataObject();
        var newBoard = dataObject.Object as DbElBoard;
        SetParams(newBoard, railBoard);
        dataObject.SaveObject(newBoard);
        // Dictionary.Add throws ArgumentException if the same old DbId is added twice during one
        // run.
        DbBoardConverter.DbShellBanR3Converter
            .OldBoardIdCashe[typeof(DbElRailBoard)].Add(railBoard.DbId, newBoard.DbId);
    }

    /// <summary>
    /// The target category, structure type and board type are fixed values; the remaining fields
    /// are copied one by one.
    /// </summary>
    private void SetParams(DbElBoard newBoard, DbElRailBoard railBoard)
    {
        // The category comes from the localized rail-board caption, so its text depends on the
        // active language.
        newBoard.UserCategory = LocalizationManager.Localize(ElsLocalizationDictionary.RailBoards);
        newBoard.StructureType = BoardStructureType.NOT_GANGED;
        newBoard.DbName = railBoard.DbName;
        newBoard.DbSeries = railBoard.DbSeries;
        newBoard.DbDescription = railBoard.DbDescription;
        newBoard.DbSpecDescription = railBoard.DbSpecDescription;
        newBoard.DbDocument = railBoard.DbDocument;
        newBoard.Manufacturer = railBoard.Manufacturer;
        newBoard.DbCode = railBoard.DbCode;
        // The new board gets the same image object reference as the old one.
        newBoard.DbImageRef = railBoard.DbImageRef;
        newBoard.BoardType = BoardType.UNIVERSAL;
        // Environment settings move across, but the voltage, current, short-circuit,
        // classification code and Url fields are not assigned here.
        newBoard.CableLeadIn = railBoard.CableLeadIn;
        newBoard.DbSafeDegree = railBoard.DbSafeDegree;
        newBoard.DbClimate = railBoard.DbClimate;
        newBoard.IsExplosionSafe = railBoard.IsExplosionSafe;
        newBoard.ExplodeLevel = railBoard.ExplodeLevel;
        newBoard.Mass = railBoard.Mass;
        SetSizes(newBoard, railBoard);
    }

    /// <summary>
    /// Copies only the three overall dimensions; the mount height and width are left at the new
    /// board's own values.
    /// </summary>
    private void SetSizes(DbElBoard newBoard, DbElRailBoard railBoard)
    {
        newBoard.DbHeight = railBoard.DbHeight;
        newBoard.DbWidth = railBoard.DbWidth;
        newBoard.DbDepth = railBoard.DbDepth;
    }

    /// <summary>
    /// A constant value reported to whatever orders IDbConverter instances; nothing in this class
    /// changes it.
    /// </summary>
    public int PriorityLevel => 2;
}
