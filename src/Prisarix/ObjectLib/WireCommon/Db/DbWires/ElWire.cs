/*
 * Describes one cable or wire product as a catalog record, with attributes that tie each property
 * to a stored data field, a property-grid row or a specification column. The assigned mark
 * supplies WireCategory, and most derived values branch on that category: the conductor count,
 * ConductsDesignation, AutoDbSpecDescription and the category path. AutoDbSpecDescription is built
 * from ConductsDesignation, and DbSpecDescriptionOrDbDescriptionOrDbName falls back through it to
 * the plain description and then the name. Resistance fields start at -1, and the *_Safe
 * properties clamp negative values to 0. The interface members below pass these derived values on
 * to specification, cable and property-grid consumers.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;
using static Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyBuilder.DescriptionBuilder;
using static Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyBuilder.TextBuilder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using static Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyVisible.PropertyVisible;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
	/// <summary>
	/// Электрический провод.
	/// </summary>
	[DataType(
		Text = WireCommonLocalizationDictionary.КабелиИПровода,
		Name = "ElWire",
		Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция,
		MenuProvider = typeof(ElWireMenuProvider),
		PreFilter = typeof(ElWirePreFilter))]
	[EvosProduct(
		moveStrategy: typeof(DbDefaultLinearEvosProductPublisher<ElWire>))]
	public sealed class ElWire : DbObject, ICategoryProvider, INotifyPropertyChanged, IDbSpecificationObject, IDbIdProvider, ISpecEquipCountProvider, IDbCable, IPropertyGridImageProvider, IUrlProvider, IElWire, IWireCategoryProvider
	{
		/// <summary>
		/// Backing field for WireMark, where null means no mark is assigned; category-dependent
		/// code reads it through WireMarkSafe or checks it for null.
		/// </summary>
		private ElWireMark _wireMark = null;

		/// <inheritdoc />
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// Writes a static property, so a call on any instance replaces the reference that
			// every ElWire shares.
			EmptyObjRef = emptyObject;
		}

		/// <summary>
		/// Static and shared by all instances; it holds whatever was last passed to SetEmptyObject
		/// and stays null until then.
		/// </summary>
		public static IDbObject EmptyObjRef { get; private set; }

		/// <summary>
		/// The mark decides WireCategory, so changing it switches which branches of
		/// ConductorsNumberL, ConductsDesignation, AutoDbSpecDescription and the category path run.
		/// </summary>
		[PropertyOrder(101)]
		[DataFieldParent(
			Text = PlatformLocalizationDictionary.Марка,
			Name = "wireMark",
			Category = PlatformLocalizationDictionary.CategoryMain)]
		[Property(
			Text = PlatformLocalizationDictionary.Марка,
			Category = PlatformLocalizationDictionary.CategoryMain,
			ReadOnly = true)]
		public ElWireMark WireMark
		{
			// Returns the raw field, which may be null; use WireMarkSafe where a non-null mark is
			// needed.
			get => _wireMark;
			// Goes through the base helper SetCategoryChangedValue instead of a plain assignment;
			// the conductor-count setters below do the same, and all of these values feed the
			// category path.
			set => SetCategoryChangedValue(ref _wireMark, value);
		}
		/// <summary>
		/// Substitutes ElWireMark.EmptyWireMark when no mark is set, so WireCategory and EnvType
		/// can be read without a null check.
		/// </summary>
		public ElWireMark WireMarkSafe => WireMark ?? ElWireMark.EmptyWireMark;
		/// <summary>
		/// Категория электрического провода.
		/// </summary>
		[DataFieldPrimitive(Text = "WireCategory", ReadOnly = true, Visible = false)]
		public DbWireCategory WireCategory => WireMarkSafe.WireCategory;
		/// <summary>
		/// Тип среды передачи провода.
		/// </summary>
		public CordTypeEnum EnvType => WireCategory == DbWireCategory.OPTIC ? CordTypeEnum.OPTIC : CordTypeEnum.CUPRUM;
		
		/// <summary>
		/// Краткий текст обозначения объекта в спецификации.
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.текст, Category = PlatformLocalizationDictionary.CategoryMain)]
		public string DbSpecDescriptionOrDbDescriptionOrDbName
		{
			// Read-only chain that picks the first non-empty text: the spec description, then
			// DbDescription, then DbName.
			get
			{
				// AutoDbSpecDescription returns either the generated text or the manual
				// DbSpecDescription, depending on IsAutoSpecDescription, so this single check
				// covers both modes.
				if (!string.IsNullOrEmpty(AutoDbSpecDescription))
				{
					return AutoDbSpecDescription;
				}
				// Example: with auto mode off, an empty DbSpecDescription and DbDescription "X",
				// the result is "X".
				if (!string.IsNullOrEmpty(DbDescription))
				{
					return DbDescription;
				}
				// The last fallback returns DbName, which may itself be empty.
				return DbName;
			}
		}
		/// <summary>
		/// Автоматическое описание объекта в спецификации.
		/// </summary>
		[PropertyOrder(105)]
		[DynamicPropertyFilter(typeof(ElWireHasAutoSpecDescription))]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеВСпецификации, Name = "AutoDbSpecDescription", Category = PlatformLocalizationDictionary.CategoryMain, ReadOnly = true, MaxLength = 4096)]
		public string AutoDbSpecDescription
		{
			// Builds the specification text from the mark's comment and the conductor data; the
			// generated value depends on WireCategory, ThreadCondShape, ThreadType and
			// ConductsDesignation.
			get
			{
				// In manual mode the stored DbSpecDescription is returned unchanged and nothing is
				// generated.
				if (!IsAutoSpecDescription)
					return DbSpecDescription;
				// The POWER category has its own wording with conductor shape and structure; every
				// other category shares the default branch.
				switch (WireCategory)
				{
					case DbWireCategory.POWER:
						// Starts from the mark's spec comment when a mark is set and uses a
						// localized power-cable default when that comment is null or empty.
						string value = string.Empty;
						if (WireMark != null)
						{
							value = WireMark.SpecСomment;
						}
						if (string.IsNullOrEmpty(value))
						{
							value = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.КабельСиловой);
						}
						// The shape phrase, then the thread phrase, are appended after this
						// separator; an enum value that matches no case adds nothing.
						value += ", c ";
						switch (ThreadCondShape)
						{
							case ElWireShapeEnum.ROUND:
								value += LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Круглыми);
								break;
							case ElWireShapeEnum.SECTOR:
								value += LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Секторными);
								break;
						}
						switch (ThreadType)
						{
							case ElWireThreadType.SINGLE_THREAD:
								value += LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.ОднопроволочнымиЖиламиСечением);
								break;
							case ElWireThreadType.MULTY_THREAD:
								value += LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.МногопроволочнымиЖиламиСечением);
								break;
						}
						// Ends with the designation, e.g. "3x2.5+1x1.5" for a power cable, so the
						// full text is the comment, separator, shape phrase, thread phrase and
						// designation.
						value += ConductsDesignation;
						return value;
					default:
						// Same fallback as the power branch, but the localized default comes from
						// LocalizationManager.Localize.
						string description = string.Empty;
						if (WireMark != null)
						{
							description = WireMark.SpecСomment;
						}
						if (string.IsNullOrEmpty(description))
						{
							description = LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Cable);
						}
						// Switches on the category again inside the default branch, so optic and
						// all other non-power categories get different suffixes.
						switch (WireCategory)
						{
							case DbWireCategory.OPTIC:
								// The localized format string receives ConductorsNumberL as
								// argument {0}.
								description += string.Format(LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary._КоличествоВолокон_0_), ConductorsNumberL);
								break;
							default:
								description += LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary._CЖиламиСечением);
								// ConductsDesignation is empty for a PAIR wire whose
								// SectionalDiameter is not above 0, and then DbName is appended in
								// its place.
								if (string.IsNullOrEmpty(ConductsDesignation))
								{
									description += DbName;
								}
								else
								{
									description += ConductsDesignation;
								}
								break;
						}
						return description;
				}
			}
			// Assignments are ignored, so the value is always computed by the getter.
			set { }
		}

		/// <summary>
		/// Обозначение провода для ЕТМ
		/// </summary>
		[PropertyOrder(107)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.ОбозначениеETM,
			Category = PlatformLocalizationDictionary.CategoryMain,
			CadPlatform = CadPlatform.EvviVel)]
		public string EtmCode { get; set; }

		/// <summary>
		/// Изготовитель.
		/// </summary>
		[PropertyOrder(108)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DispFirm, Name = "mfrId", Category = PlatformLocalizationDictionary.CategoryMain)]
		[EvosProperty(typeof(EvosPropertySetters.Catalog.Manufacturer.EvosManufacturerPropertySetter), true)]
		public string Manufacturer { get; set; }

		/// <summary>
		/// Ссылка на изображение.
		/// </summary>
		[DataOldImageFieldName("DbImage")]
		[PropertyOrder(110)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.Изображение, Category = PlatformLocalizationDictionary.CategoryMain, MainImage = true, HasResetMenuItem = true)]
		public DbImages DbImageRef { get; set; }

		/// <summary>
		/// Order 199 places this row just ahead of the template rows that start at 200.
		/// </summary>
		[PropertyOrder(199)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPair))]
		[DataFieldParent(Text = WireCommonLocalizationDictionary.КабельнаяСистема, Category = PlatformLocalizationDictionary.CategoryTemplate, HasResetMenuItem = true)]
		public ScsCableSystemType CableSystemType { get; set; }

		/// <summary>
		/// Длительно допустимый ток.
		/// </summary>
		[PropertyOrder(200)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Длительно_допустимыйТок_А, Name = "longLoadCurrent", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.Длительно_допустимыйТок_А, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public int LongLoadCurrent { get; set; }

		/// <summary>
		/// Количество основных жил.
		/// </summary>
		[PropertyOrder(201)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоОсновныхЖил, Name = "conductorsNumberL", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.КоличествоОсновныхЖил, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryNotPair))]
		[DynamicPropertyText(typeof(ConductorsNumberLText))]
		public int ConductorsNumberL
		{
			// For PAIR the count is derived as pairs times two and the stored field is ignored;
			// e.g. 4 pairs give 8. Other categories return the stored value.
			get => WireCategory == DbWireCategory.PAIR ? ConductorsPairNumber * 2 : _conductorsNumberL;
			// The setter always writes the field, even for PAIR, where the getter does not read
			// it.
			set => SetCategoryChangedValue(ref _conductorsNumberL, value);
		}

		/// <summary>
		/// Stored count of main conductors, read by ConductorsNumberL for every category except
		/// PAIR.
		/// </summary>
		private int _conductorsNumberL = 0;

		/// <summary>
		/// Количество пар.
		/// </summary>
		[PropertyOrder(200)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоПар, Name = "сonductorsPairNumber", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.КоличествоПар, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPair))]
		public int ConductorsPairNumber
		{
			// The pair count that ConductorsNumberL doubles for PAIR wires.
			get => _conductorsPairNumber;
			// Goes through SetCategoryChangedValue because, for PAIR wires, this value reaches the
			// category path through ConductorsNumberL.
			set => SetCategoryChangedValue(ref _conductorsPairNumber, value);
		}

		/// <summary>
		/// Stored pair count, which starts at zero.
		/// </summary>
		private int _conductorsPairNumber = 0;

		/// <summary>
		/// Сечение основных жил в мм2.
		/// </summary>
		[PropertyOrder(201)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СечениеОсновныхЖил_Мм_, Name = "SectionalAreaL", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.СечениеОсновныхЖил_Мм_, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryNotOptic))]
		[DynamicPropertyText(typeof(SectionalAreaLText))]
		public double SectionalAreaL { get; set; }

		/// <summary>
		/// Количество не основных жил.
		/// </summary>
		[PropertyOrder(203)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоТонкихЖил, Name = "conductorsNumberPEN", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.КоличествоТонкихЖил, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public int ConductorsNumberPEN
		{
			// The additional conductor count, added to ConductorsNumberL in the POWER category
			// path and shown after "+" in the POWER designation.
			get => _conductorsNumberPEN;
			// Goes through SetCategoryChangedValue because this count is part of the POWER
			// category path total.
			set => SetCategoryChangedValue(ref _conductorsNumberPEN, value);
		}

		/// <summary>
		/// Zero means no additional conductors, so the POWER designation has no "+" part.
		/// </summary>
		private int _conductorsNumberPEN = 0;

		/// <summary>
		/// Диаметр жилы, мм.
		/// </summary>
		[PropertyOrder(202)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрЖилы_Мм, Name = "SectionalDiameter", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.ДиаметрЖилы_Мм, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPair))]
		public double SectionalDiameter { get; set; }

		/// <summary>
		/// Сечение не основных жил в мм2.
		/// </summary>
		[PropertyOrder(204)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СечениеТонкойЖилы_Мм_, Name = "SectionalAreaPEN", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.СечениеТонкойЖилы_Мм_, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public double SectionalAreaPEN { get; set; }

		/// <summary>
		/// Обозначение проводников.
		/// </summary>
		[PropertyOrder(205)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ОбозначениeПроводников, Name = "conductsDesignation", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.ОбозначениeПроводников, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryNotOptic))]
		public string ConductsDesignation
		{
			// Computed only, with no setter; the text depends on WireCategory and the conductor
			// fields.
			get
			{
				switch (WireCategory)
				{
					// Example: 3 main conductors of 2.5 and 1 extra of 1.5 give "3x2.5+1x1.5";
					// with 0 extra conductors it is just "3x2.5". Doubles are joined with default
					// ToString, so the decimal separator follows the current culture.
					case DbWireCategory.POWER:
						return ConductorsNumberL + "x" + SectionalAreaL
							+ (ConductorsNumberPEN != 0 ? "+" + ConductorsNumberPEN + "x" + SectionalAreaPEN : string.Empty);
					// CONTROL ignores the additional conductors and gives only count x area.
					case DbWireCategory.CONTROL:
						return ConductorsNumberL + "x" + SectionalAreaL;
					case DbWireCategory.PAIR:
						// ConductorsNumberL / 2 recovers the pair count, e.g. 4 pairs with
						// diameter 0.52 give "4x2x0.52"; a diameter of 0 or less gives an empty
						// string.
						return SectionalDiameter > 0 ? $"{ConductorsNumberL / 2}x2x{SectionalDiameter.ToInvariantString()}" : string.Empty;
					// OPTIC uses the same count x area form as CONTROL.
					case DbWireCategory.OPTIC:
						return ConductorsNumberL + "x" + SectionalAreaL;
					default:
						// Any category value not listed above throws, and this propagates to
						// AutoDbSpecDescription, the category path and
						// IDbCable.DbConductsDesignation.
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Диаметр кабеля, мм.
		/// </summary>
		[PropertyOrder(206)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрКабеля_Мм, Name = "diameter", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.ДиаметрКабеля_Мм, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		public double Diameter { get; set; }

		/// <summary>
		/// Толщина изоляции жилы, мм.
		/// </summary>
		[PropertyOrder(207)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТолщинаИзоляции_Мм, Name = "isolationThickness", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		public double IsolationThickness { get; set; }

		/// <summary>
		/// Погонная масса.
		/// </summary>
		[PropertyOrder(208)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПогоннаяМасса_Кг_км, Name = "mass", Category = PlatformLocalizationDictionary.CategoryTemplate)]
		[Property(Text = WireCommonLocalizationDictionary.ПогоннаяМасса_Кг_км, Category = PlatformLocalizationDictionary.CategoryTemplate, ReadOnly = true)]
		public string Mass { get; set; }

		/// <summary>
		/// Погонная масса (кг/м) для спецификации.
		/// </summary>
		[SpecField(Name = "mass.kg/m", Text = WireCommonLocalizationDictionary.ПогоннаяМасса_Кг_м, Category = PlatformLocalizationDictionary.CategoryTemplate)]
		public double MassKgpM
		{
			// Converts the stored per-kilometre mass string into kilograms per metre for the
			// specification.
			get
			{
				// Example: "1234" parses to 1234, and 1234 / 1000 = 1.234 rounds to 1.23; text
				// that DoubleParser.TryParse rejects, including empty text, gives 0.
				return !DoubleParser.TryParse(Mass, out var massValue) ? 0 : Math.Round(massValue / 1000, 2);
			}
		}

		/// <summary>
		/// Вид структуры жилы.
		/// </summary>
		[PropertyOrder(209)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СтруктураЖилы, Category = PlatformLocalizationDictionary.CategoryTemplate, DefaultValue = ElWireThreadType.SINGLE_THREAD)]
		public ElWireThreadType ThreadType { get; set; }

		/// <summary>
		/// Форма жилы.
		/// </summary>
		[PropertyOrder(210)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ФормаЖилы, Category = PlatformLocalizationDictionary.CategoryTemplate, DefaultValue = ElWireShapeEnum.ROUND)]
		public ElWireShapeEnum ThreadCondShape { get; set; }

		/// <summary>
		/// Удельное активное сопротивление прямой последовательности.
		/// </summary>
		[PropertyOrder(300)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.R1_МОм_м, Name = "SpecificActiveResistanceDirectSeq", Description = WireCommonLocalizationDictionary.УдельноеАктивноеСопротивлениеПрямойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, DefaultValue = -1)]
		[Property(Text = WireCommonLocalizationDictionary.R1_МОм_м, Description = WireCommonLocalizationDictionary.УдельноеАктивноеСопротивлениеПрямойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public double R1 { get; set; } = -1;

		/// <summary>
		/// Удельное реактивное сопротивление прямой последовательности.
		/// </summary>
		[PropertyOrder(301)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.X1_МОм_м, Name = "SpecificReactanceDirectSeq", Description = WireCommonLocalizationDictionary.УдельноеРеактивноеСопротивлениеПрямойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, DefaultValue = -1)]
		[Property(Text = WireCommonLocalizationDictionary.X1_МОм_м, Description = WireCommonLocalizationDictionary.УдельноеРеактивноеСопротивлениеПрямойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public double X1 { get; set; } = -1;

		/// <summary>
		/// Удельное активное сопротивление нулевой последовательности.
		/// </summary>
		[PropertyOrder(302)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.R0_МОм_м, Name = "SpecificActiveResistanceNullSeq", Description = WireCommonLocalizationDictionary.УдельноеАктивноеСопротивлениеНулевойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, DefaultValue = -1)]
		[Property(Text = WireCommonLocalizationDictionary.R0_МОм_м, Description = WireCommonLocalizationDictionary.УдельноеАктивноеСопротивлениеНулевойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public double R0 { get; set; } = -1;

		/// <summary>
		/// Удельное реактивное сопротивление нулевой последовательности.
		/// </summary>
		[PropertyOrder(303)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.X0_МОм_м, Name = "SpecificReactanceNullSeq", Description = WireCommonLocalizationDictionary.УдельноеРеактивноеСопротивлениеНулевойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, DefaultValue = -1)]
		[Property(Text = WireCommonLocalizationDictionary.X0_МОм_м, Description = WireCommonLocalizationDictionary.УдельноеРеактивноеСопротивлениеНулевойПоследовательности__мОм_м_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public double X0 { get; set; } = -1;

		/// <summary>
		/// Полное удельное сопротивление петли "фаза ноль" Zфаза-0, мОм/м
		/// </summary>
		[PropertyOrder(304)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Zфаза_ноль_МОм_м, Name = "FullSpecificResistance", Description = WireCommonLocalizationDictionary.ПолноеУдельноеСопротивлениеПетли_Ом_км_, Category = PlatformLocalizationDictionary.CategoryAdvanced, DefaultValue = -1)]
		[Property(Text = WireCommonLocalizationDictionary.Zфаза_ноль_МОм_м, Description = WireCommonLocalizationDictionary.ПолноеУдельноеСопротивлениеПетли__Ом_км_, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryNotOptic))]
		[DynamicPropertyText(typeof(ZrText))]
		[DynamicPropertyDescription(typeof(ZxDescription))]
		public double Zr { get; set; } = -1;

		/// <summary>
		/// Активное сопротивление контактных соединений
		/// </summary>
		[PropertyOrder(305)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RКонтактов_МОм, Description = WireCommonLocalizationDictionary.АктивноеСопротивлениеКонтактныхСоединений_МОм_м, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, Category = PlatformLocalizationDictionary.CategoryAdvanced, DefaultValue = -1)]
		[Property(Text = WireCommonLocalizationDictionary.RКонтактов_МОм, Description = WireCommonLocalizationDictionary.АктивноеСопротивлениеКонтактныхСоединений_МОм_м, Category = PlatformLocalizationDictionary.CategoryAdvanced, ExceptApplication = new[] { ApplicationTypeEnum.SCS, ApplicationTypeEnum.OPS }, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(IsWireCategoryPower))]
		public double ContactResistance { get; set; } = -1;

		/// <summary>
		/// Удельное активное сопротивление фазной жилы, Ом/м (для прямой последовательности)
		/// </summary>
		public double R1_Safe => R1 < 0 ? 0 : R1;
		/// <summary>
		/// Удельное реактивное сопротивление фазной жилы, Ом/м (для прямой последовательности)
		/// </summary>
		public double X1_Safe => X1 < 0 ? 0 : X1;
		/// <summary>
		/// Удельное активное сопротивление нулевой жилы, Ом/м
		/// </summary>
		public double R0_Safe => R0 < 0 ? 0 : R0;
		/// <summary>
		/// Удельное реактивное сопротивление нулевой жилы, Ом/м
		/// </summary>
		public double X0_Safe => X0 < 0 ? 0 : X0;
		/// <summary>
		/// Полное удельное сопротивление петли "фаза-ноль", Ом/м
		/// </summary>
		public double Zr_Safe => Zr < 0 ? 0 : Zr;

		/// <summary>
		/// Has only a Property attribute and no DataFieldPrimitive, unlike the catalog fields
		/// around it.
		/// </summary>
		[Property(
			Text = PlatformLocalizationDictionary.ВключатьВСпецификацию,
			Category = PlatformLocalizationDictionary.CategoryReport)]
		public bool IsSpec { get; set; }

		/// <summary>
		/// Hides the base DbId only to add the editor, converter, refresh and button attributes;
		/// the value is still stored in the base.
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.Идентификатор, Category = PlatformLocalizationDictionary.CategoryDb, HasResetMenuItem = true, ReadOnly = false)]
		[PropPageButton(Text = PlatformLocalizationDictionary.Идентификатор, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverter))]
		public new int DbId
		{
			// Forwards directly to the base property, so reading through an ElWire or through a
			// DbObject reference gives the same value.
			get => base.DbId;
			set => base.DbId = value;
		}

		/// <summary>
		/// Plain auto-property; this file neither reads it nor writes it.
		/// </summary>
		public double Length { get; set; }

		/// <inheritdoc />
		public override string ToString()
		{
			// Returns the name only, without mark or designation, so a null DbName gives a null
			// string.
			return DbName;
		}

		/// <summary>
		/// Plain auto-property with no attributes; this file does not use it.
		/// </summary>
		public double TempLength { get; set; }

		/// <summary>
		/// A wire has no nested report objects, so each call returns a new empty list whatever
		/// filter info is passed.
		/// </summary>
		List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
		{
			return new List<IDbSpecificationObject>();
		}

		/// <summary>
		/// Builds a backslash-separated category path from the mark and, for power cables, the
		/// total number of conductors.
		/// </summary>
		[EvosProperty(typeof(EvosPropertySetters.EvosCategoryPropertySetter), false)]
		string ICategoryProvider.Category
		{
			get
			{
				// With no mark, or a mark whose MarkName is null or empty, the path is empty.
				if (WireMark == null || string.IsNullOrEmpty(_wireMark.MarkName)) return string.Empty;
				if (WireCategory == DbWireCategory.POWER)
				{
					// Example: 4 main and 1 additional conductor give a total of 5, which is
					// passed to NumberToString.GetStringOfNumber for the last level.
					int totalConductors = ConductorsNumberL + ConductorsNumberPEN;
					// The three levels are the mark's category name, its main mark name and the
					// conductor-count text.
					return WireMark.WireCategoryName + "\\" + WireMark.MarkNameMain + "\\" + NumberToString.GetStringOfNumber(totalConductors);
				}

				// Non-power categories stop at two levels, so conductor counts do not split them
				// into separate categories.
				return WireMark.WireCategoryName + "\\" + WireMark.MarkNameMain;
			}
			// Assignments are ignored, and the path is always rebuilt from the mark and counts.
			set { }
		}

		/// <summary>
		/// A localized unit label that is looked up on every read, so it follows the current
		/// localization.
		/// </summary>
		string ISpecEquipCountProvider.CountType => LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.М_);

		/// <summary>
		/// Starts at 1 and is not changed anywhere in this file.
		/// </summary>
		public double SpecCount { get; set; } = 1;

		/// <summary>
		/// Gives an empty string instead of null when no mark is set.
		/// </summary>
		string IDbCable.DbMarkName => WireMark?.MarkName ?? string.Empty;
		/// <summary>
		/// Formats the main conductor area through DoubleParser.ToString with a null second
		/// argument.
		/// </summary>
		string IDbCable.DbSectionArea => DoubleParser.ToString(SectionalAreaL, null);
		/// <summary>
		/// Returns the same text as ConductsDesignation, so it throws for the same unlisted
		/// categories.
		/// </summary>
		string IDbCable.DbConductsDesignation => ConductsDesignation;

		/// <summary>
		/// Null when no image reference is set; otherwise it is the referenced image.
		/// </summary>
		IImageSource IPropertyGridImageProvider.PropertyGridImage
			=> DbImageRef?.Image;

		/// <summary>
		/// Raised only through InvokePropertyGridImageChanged in this file.
		/// </summary>
		public event EventHandler PropertyGridImageChanged;

		/// <summary>
		/// Raises the event with this object as sender and EventArgs.Empty; the null-conditional
		/// call does nothing when no handler is attached.
		/// </summary>
		private void InvokePropertyGridImageChanged()
			=> PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);

		/// <inheritdoc />
		[PropertyOrder(100)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Name = "wireName", Main = true, Category = PlatformLocalizationDictionary.CategoryMain)]
		[Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.CategoryMain, ReadOnly = true)]
		[EvosProperty(typeof(EvosPropertySetters.Catalog.Product.EvosProductNameAndPartNamePropertySetter), false)]
		public override string DbName { get; set; } = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.КабельПроводНовый);

		/// <summary>
		/// Сокращенное наименование.
		/// </summary>
		[PropertyOrder(101)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КороткоеИмя, Category = PlatformLocalizationDictionary.CategoryMain, Application = new[] { ApplicationTypeEnum.SCS })]
		public string ShortName { get; set; } = string.Empty;

		/// <inheritdoc />
		[PropertyOrder(102)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description", Category = PlatformLocalizationDictionary.CategoryMain, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
		[Editor(typeof(MultilineEditor), typeof(FrameworkElement))]
		public string DbDescription { get; set; } = string.Empty;

		/// <summary>
		/// Признак автоматического заполнения ОО в БД.
		/// </summary>
		[PropertyOrder(103)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.АвтоматическоеОписаниеВСпецификации, Category = PlatformLocalizationDictionary.CategoryMain, DefaultValue = true)]
		public bool IsAutoSpecDescription { get; set; } = true;

		/// <summary>
		/// Краткий текст обозначения объекта в спецификации.
		/// </summary>
		[PropertyOrder(104)]
		[DynamicPropertyFilter(typeof(ElWireHasNotAutoSpecDescription))]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеВСпецификации, Category = PlatformLocalizationDictionary.CategoryMain, MaxLength = 4096)]
		[EvosProperty(typeof(EvosPropertySetters.Catalog.EvosSpecificationDescriptionPropertySetter), false)]
		public string DbSpecDescription { get; set; } = string.Empty;

		/// <summary>
		/// Классификационный код.
		/// </summary>
		[PropertyOrder(500)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.КлассификационныйКод, Category = PlatformLocalizationDictionary.CategoryClassifier)]
		public string DbClassificatorCode { get; set; } = string.Empty;

		/// <summary>
		/// Код заказа.
		/// </summary>
		[PropertyOrder(106)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.CategoryMain)]
		public string DbCode { get; set; } = string.Empty;

		/// <summary>
		/// Web-ссылка.
		/// </summary>
		[PropertyOrder(109)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.НадписьСайт, Category = PlatformLocalizationDictionary.CategoryMain, Description = PlatformLocalizationDictionary.ОписаниеСайт, EditorType = typeof(UrlEditor))]
		[EvosProperty(typeof(EvosPropertySetters.Catalog.Manufacturer.EvosManufacturerWebLinkPropertySetter), false)]
		public string Url { get; set; } = string.Empty;

		/// <summary>
		/// Количество в бухте, м.
		/// </summary>
		[PropertyOrder(211)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоВБухте_М, Category = PlatformLocalizationDictionary.CategoryTemplate, DefaultValue = 1D)]
		public double CountPerBox { get; set; } = 1D;
	}
}
