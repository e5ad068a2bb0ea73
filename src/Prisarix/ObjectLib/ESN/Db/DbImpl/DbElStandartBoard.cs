/*
 * Describes an obsolete, hidden distribution board record type that still has to load from the
 * database so that it can be converted. Attributes on each property bind it both to the property
 * grid and to stored data fields, grouped into identifier, technical, environmental and size
 * categories. Three converters are attached to the type. One moves the feeders from FiderListOld
 * into the kit feeder list, and another rebuilds each board as a DbElBoard. Setting DbName also
 * sets Text, and Category follows DbSeries, so the display text and the grouping both track the
 * stored identifiers.
 */
namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

using Prisarix.Data;
using System;
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Reflection;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.Reflection;

/// <summary>
/// Стандартный дистрибутивный шкаф. Устаревший объект. Не используется.
/// Для переконвертации используется промежуточное в БД
/// </summary>
[Obsolete]
[ItemSerializable]
[DataType(
	Name = "ElStandartDistrBoard",
	Text = ElsLocalizationDictionary.StandartBoards,
	Category = ElsLocalizationDictionary.Switchgears,
	Visible = false)]
[DbConverter(typeof(DbFiderConverter))]
[DbConverter(typeof(DbFiderKitItemConverter))]
[DbConverter(typeof(DbStandartBoardShellBanConverter))]
public sealed class DbElStandartBoard : DbObjectKitFiderListProvider, IFiderDbBusOld, IPropertyGridImageProvider, IUrlProvider, BrineRiaExplosionSafeProvider
{
	/// <summary>
	/// Stores the given object in the static EmptyObjRef, so the last call from any instance sets
	/// the one value shared by every DbElStandartBoard.
	/// </summary>
	public override void SetEmptyObject(IDbObject emptyObject)
	{
		EmptyObjRef = emptyObject;
	}

	/// <summary>
	/// Обязательно нужно вызывать в тестах для правильной работы наборов и объектов
	/// </summary>
	public static IDbObject EmptyObjRef { get; private set; }

	/// <summary>
	/// The name setter keeps Text equal to the stored name. Assigning "Board A" makes both DbName
	/// and Text "Board A", so the display text follows the database name without a separate update.
	/// </summary>
	[PropertyOrder(100)]
	[Property(
		Text = PlatformLocalizationDictionary.ruName,
		Name = "Name",
		Category = PlatformLocalizationDictionary.Identifier)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.ruName,
		Name = "Name",
		Main = true,
		Category = PlatformLocalizationDictionary.Identifier)]
	public override string DbName
	{
		get => _dbName;

		set
		{
			_dbName = value;
			Text = value;
		}
	}

	/// <summary>
	/// Backing field for DbName. It starts empty rather than null, so DbSpecDescriptionOrDbName
	/// returns a string even before any name is set.
	/// </summary>
	private string _dbName = string.Empty;

	/// <summary>
	/// Backing field for DbSeries, which is also the value that Category returns.
	/// </summary>
	private string _dbSeries = string.Empty;

	/// <summary>
	/// Because Category returns the series, the setter writes through SetCategoryChangedValue
	/// rather than assigning the field directly.
	/// </summary>
	[PropertyOrder(101)]
	[Property(
		Text = PlatformLocalizationDictionary.ruDbSeries,
		Name = "Series",
		Category = PlatformLocalizationDictionary.Identifier)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.ruDbSeries,
		Name = "Series",
		Category = PlatformLocalizationDictionary.Identifier)]
	public string DbSeries
	{
		get => _dbSeries;
		set => SetCategoryChangedValue(ref _dbSeries, value, false);
	}

	/// <summary>
	/// Free-form description edited in a multiline editor; the data field limits it to 4096
	/// characters.
	/// </summary>
	[PropertyOrder(102)]
	[Property(
		Text = PlatformLocalizationDictionary.Description,
		Name = "Description",
		Category = PlatformLocalizationDictionary.Identifier,
		EditorType = typeof(Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor))]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.Description,
		Name = "Description",
		Category = PlatformLocalizationDictionary.Identifier,
		EditorType = typeof(Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor),
		MaxLength = 4096)]
	public string DbDescription { get; set; } = string.Empty;

	/// <summary>
	/// Name used in the specification: DbSpecDescription when it has text, otherwise DbName. For
	/// example, an empty DbSpecDescription with DbName "Board A" yields "Board A".
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.NomenclatureName)]
	public string DbSpecDescriptionOrDbName => string.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription;

	[PropertyOrder(103)]
	[Property(
		Text = PlatformLocalizationDictionary.NomenclatureName,
		Name = "SpecDescription",
		Category = PlatformLocalizationDictionary.Identifier)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.NomenclatureName,
		Name = "SpecDescription",
		Category = PlatformLocalizationDictionary.Identifier)]
	public string DbSpecDescription { get; set; } = string.Empty;

	[PropertyOrder(104)]
	[Property(
		Text = PlatformLocalizationDictionary.Document,
		Name = "DbDocument",
		Category = PlatformLocalizationDictionary.Identifier)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.Document,
		Name = "DbDocument",
		Category = PlatformLocalizationDictionary.Identifier)]
	public string DbDocument { get; set; } = string.Empty;

	/// <summary>
	/// Unlike the identifier strings above it, DbCode, Manufacturer, Url and Mass have no
	/// initializer and stay null until they are set.
	/// </summary>
	[PropertyOrder(105)]
	[Property(
		Text = PlatformLocalizationDictionary.Code,
		Name = "Code",
		Category = PlatformLocalizationDictionary.Identifier)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.Code,
		Name = "Code",
		Category = PlatformLocalizationDictionary.Identifier)]
	public string DbCode { get; set; }

	[PropertyOrder(106)]
	[Property(
		Text = PlatformLocalizationDictionary.Manufacturer,
		Name = "Manufacturer",
		Category = PlatformLocalizationDictionary.Identifier)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.Manufacturer,
		Name = "Manufacturer",
		Category = PlatformLocalizationDictionary.Identifier)]
	public string Manufacturer { get; set; }

	/// <summary>
	/// The link has only a data field attribute, with no Property attribute like its neighbours,
	/// and it is edited through a URL editor.
	/// </summary>
	[PropertyOrder(107)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.Url,
		Name = "Url",
		Category = PlatformLocalizationDictionary.Identifier,
		EditorType = typeof(Prisarix.Controls.UI.PropertyPage.Editors.UrlEditor),
		Description = PlatformLocalizationDictionary.EnterLink)]
	public string Url { get; set; }

	/// <summary>
	/// Main image of the record, which carries the older field name DbImage through
	/// DataOldImageFieldName. The property grid image further down is read from this property.
	/// </summary>
	[DataOldImageFieldName("DbImage")]
	[PropertyOrder(120)]
	[DataFieldParent(
		Text = PlatformLocalizationDictionary.Image,
		Category = PlatformLocalizationDictionary.Identifier,
		MainImage = true,
		HasResetMenuItem = true)]
	public DbImages DbImageRef { get; set; }

	/// <summary>
	/// Nominal voltage starts at 220 for a newly created record, while DbInom and ShockIkz start at
	/// zero.
	/// </summary>
	[PropertyOrder(200)]
	[Property(Text = WireCommonLocalizationDictionary.Voltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.TechnicalParameters)]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Voltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.TechnicalParameters)]
	public double DbVoltage { get; set; } = 220;

	[PropertyOrder(201)]
	[Property(Text = WireCommonLocalizationDictionary.DbInom, Name = "DbInom", Category = PlatformLocalizationDictionary.TechnicalParameters)]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbInom, Name = "DbInom", Category = PlatformLocalizationDictionary.TechnicalParameters)]
	public double DbInom { get; set; }

	[PropertyOrder(202)]
	[Property(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz", Category = PlatformLocalizationDictionary.TechnicalParameters)]
	[DataFieldPrimitive(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz", Category = PlatformLocalizationDictionary.TechnicalParameters)]
	public double ShockIkz { get; set; }

	/// <summary>
	/// The data field declares INST_MOUNTED as its default. The shell converter's SetSizes reads
	/// this value to choose between the ordinary and the flushed size fields.
	/// </summary>
	[PropertyOrder(300)]
	[Property(Text = WireCommonLocalizationDictionary.ChoiceOfInstallationMethod,
		Category = PlatformLocalizationDictionary.Environmental)]
	[DataFieldPrimitive(
		Text = WireCommonLocalizationDictionary.ChoiceOfInstallationMethod,
		Category = PlatformLocalizationDictionary.Environmental,
		DefaultValue = InstBoxEnum.INST_MOUNTED)]
	public InstBoxEnum DbInstType { get; set; }

	[PropertyOrder(301)]
	[Property(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.Environmental)]
	[DataFieldPrimitive(
		Text = ElsLocalizationDictionary.CableEntry,
		Category = PlatformLocalizationDictionary.Environmental,
		DefaultValue = ElCableLeadEnum.LEAD_UP)]
	public ElCableLeadEnum CableLeadIn { get; set; }

	[PropertyOrder(302)]
	[Property(
		Text = WireCommonLocalizationDictionary.DbSafeDegree,
		Category = PlatformLocalizationDictionary.Environmental,
		HasResetMenuItem = true)]
	[DataFieldParent(
		Text = WireCommonLocalizationDictionary.DbSafeDegree,
		Category = PlatformLocalizationDictionary.Environmental,
		HasResetMenuItem = true)]
	public SafeDegree DbSafeDegree { get; set; }

	/// <summary>
	/// Stored under the data field name IsExplSafe rather than the property name, with EXPL_SAFE_NO
	/// as the declared default.
	/// </summary>
	[PropertyOrder(303)]
	[Property(Text = WireCommonLocalizationDictionary.DbIsExplSafe, Category = PlatformLocalizationDictionary.Environmental)]
	[DataFieldPrimitive(
		Name = "IsExplSafe",
		Text = WireCommonLocalizationDictionary.DbIsExplSafe,
		Category = PlatformLocalizationDictionary.Environmental,
		DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
	public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

	/// <summary>
	/// DynamicPropertyFilter names the filter type IsExplosionSafe, which is imported statically
	/// from PropertyVisible and shares its name with the property above.
	/// </summary>
	[PropertyOrder(304)]
	[DynamicPropertyFilter(typeof(IsExplosionSafe))]
	[Property(
		Text = WireCommonLocalizationDictionary.ExplodeLevel,
		Category = PlatformLocalizationDictionary.Environmental,
		HasResetMenuItem = true)]
	[DataFieldParent(
		Text = WireCommonLocalizationDictionary.ExplodeLevel,
		Category = PlatformLocalizationDictionary.Environmental,
		HasResetMenuItem = true)]
	public ExplodeSafeLevel ExplodeLevel { get; set; }

	[PropertyOrder(305)]
	[Property(
		Text = WireCommonLocalizationDictionary.DbClimate,
		Category = PlatformLocalizationDictionary.Environmental,
		HasResetMenuItem = true)]
	[DataFieldParent(
		Text = WireCommonLocalizationDictionary.DbClimate,
		Category = PlatformLocalizationDictionary.Environmental,
		HasResetMenuItem = true)]
	public ClimateTable DbClimate { get; set; }

	/// <summary>
	/// Mass is kept as text, not a number, and the shell converter copies it unchanged to the new
	/// board.
	/// </summary>
	[PropertyOrder(306)]
	[Property(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.Environmental)]
	[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.Environmental)]
	public string Mass { get; set; }

	/// <summary>
	/// The shell converter copies height, width and depth into either the ordinary or the flushed
	/// size fields of the new board, depending on DbInstType.
	/// </summary>
	[PropertyOrder(400)]
	[Property(Text = WireCommonLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Sizes)]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Sizes)]
	public double DbHeight { get; set; }

	[PropertyOrder(401)]
	[Property(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Sizes)]
	[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Sizes)]
	public double DbWidth { get; set; }

	[PropertyOrder(402)]
	[Property(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Sizes)]
	[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Sizes)]
	public double DbDepth { get; set; }

	/// <summary>
	/// The classifier code has only a data field attribute and starts as an empty string.
	/// </summary>
	[PropertyOrder(500)]
	[DataFieldPrimitive(
		Text = PlatformLocalizationDictionary.ClassifierCode,
		Category = PlatformLocalizationDictionary.OtherParameters)]
	public string DbClassificatorCode { get; set; } = string.Empty;

	/// <summary>
	/// Feeders of the old model, held as an ordered, private child list that links back through
	/// StandartBoardParent and is hidden from the editor. DbFiderConverter moves these feeders into
	/// the kit list and then clears this list.
	/// </summary>
	[DataFieldChild(
		Name = "FiderList",
		Text = ElsLocalizationDictionary.Fiders,
		RelationField = "StandartBoardParent",
		EditorType = typeof(UnionsEditor),
		IsPrivateRef = true,
		IsOrdered = true,
		Category = PlatformLocalizationDictionary.Fiders,
		Visible = false)]
	public List<DbElFider> FiderListOld { get; set; }

	/// <summary>
	/// Groups records by series, so changing DbSeries moves the board into another category.
	/// </summary>
	public override string Category => DbSeries;

	/// <summary>
	/// Explicit implementation that yields null when no image is assigned.
	/// </summary>
	IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

	public event EventHandler PropertyGridImageChanged;

	/// <summary>
	/// Raises PropertyGridImageChanged with this board as the sender; nothing happens when no
	/// handler is attached.
	/// </summary>
	public void OnPropertyGridImageChanged(EventArgs e)
	{
		PropertyGridImageChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Returns a new single-item list holding the Shell image on each call.
	/// </summary>
	public override IEnumerable<Enum> Images => new List<Enum> { ElectricaImages.Shell };
}
