/*
 * Keeps the attributes of one room outline on a drawing net: name, area, height, fire, explosion
 * and environment categories, raised floor and ceiling, noise level and floor area per workplace.
 * Property, UGO and room explication attributes expose these values to the property grid, saved
 * data and room lists. The constructor resolves a room contour converter from the platform, and
 * Load runs the base loading before passing the contour to that converter. Several setters
 * silently ignore out-of-range input and keep the previous value. Obsolete metre properties
 * convert to and from the millimetre properties that hold the data.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.Environment;
using Prisarix.Common.Math;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>
/// The attribute takes the class's own Version constant, so raising that constant changes the
/// version recorded for this UGO type.
/// </summary>
[UgoType(2038, Text = CaeProjectLocalizationDictionary.ПомещениеScc, Version = Version, IsVisibleInUgoEditor = false,
	IsShowInPropPage = true)]
[Obsolete]
public sealed class ScsRoomContour : AcadContour
{
	#region Локальные

	/// <summary>
	/// Resolved once per instance in the constructor and used only in Load, after the base class
	/// has loaded its state.
	/// </summary>
	private readonly IRoomContourConverter _roomContourConverter;
	/// <summary>
	/// Backing value for NoiseLevel. It starts at 0, and its setter rejects negative input, so it
	/// never goes below zero.
	/// </summary>
	private double _noiseLevel;
	/// <summary>
	/// Backing value for SquarePerWp. It starts at 0, and because the setter rejects anything below
	/// 1, it stays 0 until a value of at least 1 is assigned.
	/// </summary>
	private double _squarePerWp;

	#endregion

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="net">Чертеж.</param>
	public ScsRoomContour(IAcadNet net)
		: base(net)
	{
		IsMaster = true;
		// The converter comes from the platform service container and not from a constructor
		// argument, so each contour created for a net gets it without the caller supplying it.
		_roomContourConverter = CwPlatform.ResolveNotNull<IRoomContourConverter>();
	}

	/// <summary>
	/// Also passed to the UgoType attribute on the class.
	/// </summary>
	public const int Version = 22;

	/// <summary>
	/// Описание помещения.
	/// </summary>
	[PropertyOrder(102)]
	[UgoProperty]
	[Property(Text = CaeProjectLocalizationDictionary.ОписаниеПомещения, Category = PlatformLocalizationDictionary.Реквизиты)]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.ОписаниеПомещения)]
	public string RoomDescription { get; set; } = string.Empty;

	/// <summary>
	/// Категория помещения.
	/// </summary>
	[PropertyOrder(106)]
	[UgoProperty]
	public string RoomCategory { get; set; } = string.Empty;

	/// <summary>
	/// Height in millimetres; the default 3000 reads as 3 through the obsolete metre property
	/// RoomHeight.
	/// </summary>
	private double _roomHeight = 3000;

	/// <summary>
	/// Категория помещения согласно ГОСТ Р 51330.9–99 1999-05-21.
	/// </summary>
	[PropertyOrder(201)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.КатегорияПоВзрывопожарнойИПожарнойОпасноти, Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	[RoomExplField(Text = WireCommonLocalizationDictionary.КатегорияПоВзрывопожарнойИПожарнойОпасноти)]
	public EnvExplCategoryEnum EnvExplCategory { get; set; } = EnvExplCategoryEnum.В_1;


	/// <summary>
	/// Категория помещения по взрывопожарной и пожарной опасности ТУ 4371-022-7472887.РЭ2-2004 24.02.2011
	/// </summary>
	[PropertyOrder(202)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.КатегорияВзрывоопасности, Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	[RoomExplField(Text = WireCommonLocalizationDictionary.КатегорияВзрывоопасности)]
	public EnvFireCategoryEnum EnvFireCategory { get; set; } = EnvFireCategoryEnum.А;


	/// <summary>
	/// Температура окружающей среды.
	/// </summary>
	[PropertyOrder(206)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.Температура, Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	[RoomExplField(Text = WireCommonLocalizationDictionary.Температура)]
	public double EnvTemperature { get; set; } = 20;

	/// <summary>
	/// Характеристика светового потока.
	/// </summary>
	[PropertyOrder(300)]
	[UgoProperty]
	public EnvLightLookCategoryEnum EnvLightLookCategory { get; set; } = EnvLightLookCategoryEnum._26_i_Соляные_шахты;

	/// <summary>
	/// Уменьшение яркости свечения световых указателей, % от номинала по ГОСТ Р 53325-2012
	/// </summary>
	[PropertyOrder(302)]
	[UgoProperty]
	public double EnvLumLl { get; set; } = 100;

	/// <summary>
	/// Загрузка свойств.
	/// </summary>
	public override void Load()
	{
		// Base loading must finish first so the converter works on fully loaded property values.
		base.Load();
		// Runs after every load, so whatever the converter changes replaces the values that were
		// just read.
		_roomContourConverter.Convert(this);
	}

	/// <summary>
	/// Наименование Помещения.
	/// </summary>
	[PropertyOrder(100)]
	[NoteField(Text = CaeProjectLocalizationDictionary.НаименованиеПомещения)]
	[Property(Text = CaeProjectLocalizationDictionary.НаименованиеПомещения, Category = PlatformLocalizationDictionary.Реквизиты)]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.НаименованиеПомещения)]
	public string RoomName
	{
		// The room name has no field of its own; it lives in CircleText inherited from the base
		// contour.
		get { return CircleText; }
		set
		{
			// Writing the name also sets TitleName and then raises OnObjectChanged, so both texts
			// stay equal and listeners learn of the rename.
			CircleText = value;
			TitleName = value;
			OnObjectChanged();
		}
	}

	/// <summary>
	/// The Application filter shows this value in the property grid only for the Асу application
	/// type.
	/// </summary>
	[UgoProperty]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.РазмерОткрытиДвериВметрах)]
	[PropertyOrder(101)]
	[Property(Text = CaeProjectLocalizationDictionary.РазмерОткрытиДвериВметрах, Category = PlatformLocalizationDictionary.Реквизиты, Application = [ApplicationTypeEnum.Асу])]
	public double RoomIndexD { get; set; }

	/// <summary>
	/// Описание помещения.
	/// </summary>
	[RoomExplField(Text = CaeProjectLocalizationDictionary.ОбозначениеДвериВАксонометрии)]
	public string RoomDescriptionEx => string.IsNullOrEmpty(RoomDescription) ? RoomName : RoomDescription;

	/// <summary>
	/// Площадь (м2).
	/// </summary>
	[PropertyOrder(103)]
	[NoteField(Text = CaeProjectLocalizationDictionary.Площадь)]
	[Property(Text = CaeProjectLocalizationDictionary.Площадь, Category = PlatformLocalizationDictionary.Реквизиты, ReadOnly = true)]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.Площадь)]
	public double RoomArea
	{
		get
		{
			const double c = 1000;
			// Area is divided by 1000² and rounded to two decimals; e.g. an Area of 12 345 678
			// gives 12.345678, shown as 12.35.
			return Math.Round(Area / (c * c), 2);
		}
	}

	/// <summary>
	/// Индекс здания.
	/// </summary>
	[PropertyOrder(104)]
	[NoteField(Text = CaeProjectLocalizationDictionary.ИндексЗдания)]
	[Property(Text = CaeProjectLocalizationDictionary.ИндексЗдания, Category = PlatformLocalizationDictionary.Реквизиты, ReadOnly = true)]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.ИндексЗдания)]
	public int BuildingIndex => GetBuildingIndex();

	/// <summary>
	/// Индекс этажа.
	/// </summary>
	[PropertyOrder(105)]
	[NoteField(Text = CaeProjectLocalizationDictionary.Этаж)]
	[Property(Text = CaeProjectLocalizationDictionary.Этаж, Category = PlatformLocalizationDictionary.Реквизиты, ReadOnly = true)]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.Этаж)]
	public int RoomFloor { get { return this.GetContour<ScsFloorContour>()?.RoomFloor ?? 0; } }

	/// <summary>
	/// Высота контура (м).
	/// </summary>
	[UgoProperty]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.ВысотаПомещения)]
	[Obsolete] public double RoomHeight { get { return RoomHeightMm / 1000; } set { RoomHeightMm = value * 1000; } }

	/// <summary>
	/// Высота, мм.
	/// </summary>
	[PropertyOrder(107)]
	[Property(Text = CaeProjectLocalizationDictionary.ВысотаПомещенияМм, Category = PlatformLocalizationDictionary.Реквизиты, Description = CaeProjectLocalizationDictionary.ВыводитсяВНадписиНаЧертежеИДокументацииИЗаданияхНаПроектирование)]
	[RoomExplField(Text = CaeProjectLocalizationDictionary.ВысотаПомещенияМм)]
	public double RoomHeightMm
	{
		// The getter returns the absolute value of the field.
		get { return Math.Abs(_roomHeight); }
		set
		{
			// Zero or negative heights are ignored and the old value stays. Since RoomHeight's
			// setter multiplies by 1000 and calls this setter, RoomHeight = 0 or a negative value
			// leaves the height unchanged too.
			if (value > 0)
				_roomHeight = value;
		}
	}

	/// <summary>
	/// Контуры, находящиеся на плане.
	/// </summary>
	[PropertyOrder(303)]
	[Property(Text = CadToolwareLocalizationDictionary.ПрямоугольникНаПлане, Category = CadToolwareLocalizationDictionary.ПрямоугольникСПланом, Visible = true)]
	public override bool IsRectOnPlan
	{
		// The override only delegates to the base property; it exists to attach the property grid
		// attributes above.
		get { return base.IsRectOnPlan; }
		set { base.IsRectOnPlan = value; }
	}

	/// <summary>
	/// Категория помещения по назначению.
	/// </summary>
	[PropertyOrder(200)]
	[UgoProperty]
	[Property(Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	public EnvRoomCategoryEnum EnvRoomCategory { get; set; }

	/// <summary>
	/// Категория взрывоопасной смеси.
	/// </summary>
	[PropertyOrder(203)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.КатегорияВзрывоопаснойСмеси, Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	[RoomExplField(Text = WireCommonLocalizationDictionary.КатегорияВзрывоопаснойСмеси)]
	public EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory { get; set; }

	/// <summary>
	/// Группа взрывоопасной смеси.
	/// </summary>
	[PropertyOrder(204)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ГруппаВзрывоопаснойСмеси, Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	[RoomExplField(Text = WireCommonLocalizationDictionary.ГруппаВзрывоопаснойСмеси)]
	public EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup { get; set; }

	/// <summary>
	/// Окружающая среда.
	/// </summary>
	[PropertyOrder(205)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ОкружающаяСреда, Category = WireCommonLocalizationDictionary.ПомещенияДляЗащиты)]
	[RoomExplField(Text = WireCommonLocalizationDictionary.ОкружающаяСреда)]
	public EnvSurroundingEnum EnvSurrounding { get; set; }

	/// <summary>
	/// Уровень шума.
	/// </summary>
	[PropertyOrder(401)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.УровеньЗвуковогоДавленияШума, Category = WireCommonLocalizationDictionary.ЗвуковоеОповещение, Application = [ApplicationTypeEnum.ОПС])]
	[RoomExplField(Text = WireCommonLocalizationDictionary.УровеньШума)]
	public double NoiseLevel
	{
		get { return _noiseLevel; }
		set
		{
			// A negative level is dropped without error and the previous level is kept; zero is
			// accepted.
			if (value >= 0)
				_noiseLevel = value;
		}
	}

	/// <summary>
	/// Наличие фальшпола.
	/// </summary>
	[PropertyOrder(401)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ФальшПол, Category = PlatformLocalizationDictionary.Оборудование)]
	public bool HasRaisedFloor { get; set; }

	/// <summary>
	/// Наличие фальшпотолка.
	/// </summary>
	[PropertyOrder(403)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ФальшПотолок, Category = PlatformLocalizationDictionary.Оборудование)]
	public bool HasRaisedCeil { get; set; }

	/// <summary>
	/// Высота фальшпола (м).
	/// </summary>
	[UgoProperty]
	[Obsolete] public double RaisedFloorHeight { get { return RaisedFloorHeightMm / 1000; } set { RaisedFloorHeightMm = value * 1000; } }

	/// <summary>
	/// Высота фальшпола, мм.
	/// </summary>
	[PropertyOrder(402)]
	[Property(Text = WireCommonLocalizationDictionary.ВысотаФальшПолаМм, Category = PlatformLocalizationDictionary.Оборудование)]
	[UgoProperty]
	public double RaisedFloorHeightMm { get; set; }

	/// <summary>
	/// Высота фальшпотолка (м).
	/// </summary>
	[UgoProperty]
	[Obsolete] public double RaisedCeilHeight { get { return RaisedCeilHeightMm / 1000; } set { RaisedCeilHeightMm = value * 1000; } }

	/// <summary>
	/// Высота фальшпотолка, мм.
	/// </summary>
	[PropertyOrder(404)]
	[Property(Text = WireCommonLocalizationDictionary.ВысотаФальшПотолкаМм, Category = PlatformLocalizationDictionary.Оборудование)]
	public double RaisedCeilHeightMm { get; set; }

	/// <summary>
	/// Наличие пожарного оповещения.
	/// </summary>
	[PropertyOrder(405)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ПожарноеОповещение, Category = PlatformLocalizationDictionary.Оборудование, Visible = false)]
	public bool HasFireNotification { get; set; }

	/// <summary>
	/// Тип пожарного оповещения.
	/// </summary>
	[PropertyOrder(406)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ПожарноеОповещение, Category = PlatformLocalizationDictionary.Оборудование, Visible = false)]
	public ScsTypeOfFireNotification TypeOfFireNotification { get; set; }

	/// <summary>
	/// Наличие системы пожаротушения.
	/// </summary>
	[PropertyOrder(407)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.СистемаПожаротушения, Category = PlatformLocalizationDictionary.Оборудование)]
	public bool HasFireFightingSystem { get; set; }

	/// <summary>
	/// Площадь на одно рабочее место.
	/// </summary>
	[PropertyOrder(600)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.ПлощадьНаРабочееМесто, Description = WireCommonLocalizationDictionary.ПлощадьПомещенияНаОдноРабочееМесто, Category = WireCommonLocalizationDictionary.РабочиеМеста)]
	public double SquarePerWp
	{
		get { return _squarePerWp; }
		set
		{
			// Values below 1 are silently ignored; e.g. 0.5 leaves the old value in place, while 1
			// is stored.
			if (value < 1)
				return;
			_squarePerWp = value;
		}
	}
}
