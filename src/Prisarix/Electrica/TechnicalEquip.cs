/*
 * Holds one piece of technical equipment as a tree item: its electrical, operating-mode, location,
 * scheme-symbol and 3D-view data, shown in a property grid and in table columns. Most setters
 * clamp their input and then call SetItemText, which rebuilds the display text from Label and
 * NameTe and turns it red when required data is missing. LoadCategory overrides what several
 * getters report and decides which icons appear and which load object GetConsumerData builds.
 * GetConsumerData turns the record into an ElConsumerData, taking the category and optionally cos
 * phi from a GxlGroup when the gxl setter reports SP calculation. A static ITechnicalEquipService
 * must be installed with SetTeService before the reserve-list, menu, plan and department-list
 * members run, since TeService throws while it is unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using static System.Math;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.ACLoads;
using Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.Engine;
using Prisarix.ObjectLib.ESN.Te;
using Prisarix.ObjectLib.ESN.Te.PropertyVisible;
using static Prisarix.ObjectLib.ESN.Te.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.TEP;
using Prisarix.Utils;
using Prisarix.Utils.StringParsers;
using CaeImages = Prisarix.CAE.Images;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using WireCommonImages = Prisarix.ObjectLib.WireCommon.Db.Images;
using ElsDb = Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
	/// <summary>
	/// Each property carries its own grid metadata (PropertyOrder, Property, DynamicPropertyFilter)
	/// and table column metadata (ColumnInfo); ItemPropertySerializable marks what is persisted,
	/// and EvosProperty names the setter that exports a value through the Evos product publisher.
	/// </summary>
	[ItemSerializable]
	[PropertyGridMenuProvider(typeof(TechnicalEquipMenu))]
	[EvosProduct(typeof(TechnicalEquipmentEvosProductPublisher))]
	public sealed class TechnicalEquip : ItemComposite, IRecordColor, IDbGraphicProvider, IObjectWithDimensions, ITechnicalEquip
	{
		/// <summary>
		/// Shared by every instance and null until SetTeService runs; read only through TeService.
		/// </summary>
		static ITechnicalEquipService? _teServiceInner;

		/// <summary>
		/// Backing value for Pnom; the Pnom setter never stores a negative number here.
		/// </summary>
		private double _Pnom;

		/// <summary>
		/// The type converter offers the distinct departments already entered on every record
		/// returned by TeService.GetTeList.
		/// </summary>
		[PropertyOrder(99)]
		[Property(Text = ElsLocalizationDictionary.TechnicalConsumersListForm, Description = ElsLocalizationDictionary.TechnicalConsumersListForm, Category = ElsLocalizationDictionary.DbProperties, TypeConverter = typeof(DemandingDepartmenValues))]
		[ItemPropertySerializable]
		public string DemandingDepartmen { get; set; } = string.Empty;

		[PropertyOrder(100)]
		[ColumnInfo(Name = "Label", Text = ElsLocalizationDictionary.LabelProp, ColumnNumber = 10, Width = 30)]
		[Property(Text = ElsLocalizationDictionary.LabelProp, Description = ElsLocalizationDictionary.LabelProp, Category = ElsDb.ElsCategory, PropertyImageProviderType = typeof(TechnicalEquipPropertyImageProvider))]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosProductNamePropertySetter), true)]
		public string Label
		{
			get => _label;
			set
			{
				// The equality guard means SetItemText (text, colour and change notification) runs
				// only on a real change; NameTe and MarkType follow the same pattern.
				if (_label == value)
				{
					return;
				}
				_label = value;
				SetItemText();
			}
		}
		private string _label = string.Empty;

		[PropertyOrder(101)]
		[ColumnInfo(Name = "NameTe", Text = ElsLocalizationDictionary.Name, ColumnNumber = 11, Width = 30)]
		[Property(Text = ElsLocalizationDictionary.Name, Description = ElsLocalizationDictionary.Name, Category = ElsDb.ElsCategory, PropertyImageProviderType = typeof(TechnicalEquipPropertyImageProvider))]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosPartNamePropertySetter), true)]
		public string NameTe
		{
			get => _nameTe;
			set
			{
				if (_nameTe == value)
				{
					return;
				}
				_nameTe = value;
				SetItemText();
			}
		}
		private string _nameTe = string.Empty;

		[PropertyOrder(198)]
		[ColumnInfo(Name = "LoadCategory", Text = ElsLocalizationDictionary.LoadCategory, ColumnNumber = 13)]
		[Property(Text = ElsLocalizationDictionary.LoadCategory, Description = ElsLocalizationDictionary.LoadCategory, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		public LoadingCategory LoadCategory
		{
			get => _loadCategory;
			// There is no equality guard, so images-changed is raised on every assignment, because
			// the second icon in Images depends on the category; the text and its colour are not
			// recomputed here.
			set
			{
				_loadCategory = value;
				OnImagesChanged();
			}
		}
		/// <summary>
		/// New records start as Engine, so KPD and StartCurrentCoef report their stored values
		/// until the category changes.
		/// </summary>
		private LoadingCategory _loadCategory = LoadingCategory.Engine;

		[Property(Text = ElsLocalizationDictionary.LoadCategoryIsBoard, Description = ElsLocalizationDictionary.LoadCategory, Category = ElsDb.ElsCategory, Visible = false, ReadOnly = true)]
		public bool IsBoardConsumer => LoadCategory == LoadingCategory.Board;

		[PropertyOrder(199)]
		[ColumnInfo(Name = "MarkType", Text = ElsLocalizationDictionary.MarkType, ColumnNumber = 20)]
		[Property(Text = ElsLocalizationDictionary.MarkType, Description = ElsLocalizationDictionary.MarkType, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		public string MarkType
		{
			get => _markType;
			set
			{
				if (_markType == value)
				{
					return;
				}
				_markType = value;
				SetItemText();
			}
		}

		private string _markType = string.Empty;

		/// <summary>
		/// PnomNonBoard and Pnom share order 200 and read and write the same value; the two filter
		/// types decide which of the two captions the grid shows.
		/// </summary>
		[PropertyOrder(200)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsNotBoard))]
		[Property(Text = WireCommonLocalizationDictionary.PnomProp, Description = WireCommonLocalizationDictionary.PnomProp, Category = ElsLocalizationDictionary.Technological)]
		public double PnomNonBoard
		{
			get => Pnom;
			set => Pnom = value;
		}

		[PropertyOrder(200)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsBoard))]
		[ColumnInfo(Name = "Pnom", Text = ElsLocalizationDictionary.PnomBoard, ColumnNumber = 21, Width = 20)]
		[Property(Text = ElsLocalizationDictionary.PnomBoard, Description = ElsLocalizationDictionary.PnomBoard, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosInstalledPowerPropertySetter), false)]
		public double Pnom
		{
			get => _Pnom;
			set
			{
				// Changes smaller than 1e-05 are ignored, so 10.000004 over 10 is a no-op. The
				// guard compares the raw input before clamping: with _Pnom at 0, assigning -3 is
				// not equal to 0, so 0 is stored again and SetItemText still runs.
				if (_Pnom.EqualsWithEpsilon(value, 1e-05))
				{
					return;
				}
				if (value < 0)
				{
					_Pnom = 0;
				}
				else
				{
					_Pnom = value;
				}

				SetItemText();
			}
		}

		private bool _hasWorkNull;
		/// <summary>
		/// Supplies the RTM/SP calculation flags and the GxlGroup lookup by GxId; the constructor
		/// rejects null.
		/// </summary>
		private readonly IGxlSetter _gxlSetter;
		private readonly IDatabaseProxyComponent _databaseProxyComponent;

		[PropertyOrder(200)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsNotBoard))]
		[Property(Text = WireCommonLocalizationDictionary.I_nom, Description = WireCommonLocalizationDictionary.I_nom, Category = ElsLocalizationDictionary.Technological, ReadOnly = true)]
		[IgnoreInImport]
		public double NominalCurrentNonBoard => NominalCurrent;

		/// <summary>
		/// Derived on every read from Pnom, PhaseCount, CosPhi and KPD, then rounded to two
		/// decimals. Because CosPhi reports 1 for Heating and KPD reports 1 outside Engine, those
		/// categories ignore their stored values here. It is not serialized and is skipped on
		/// import.
		/// </summary>
		[PropertyOrder(200)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsBoard))]
		[Property(Text = WireCommonLocalizationDictionary.IPnomBoard, Description = WireCommonLocalizationDictionary.IPnomBoard, Category = ElsLocalizationDictionary.Technological, ReadOnly = true)]
		[IgnoreInImport]
		public double NominalCurrent => Round(CaeConsumer.CalcINom(Pnom, PhaseCount, CosPhi, KPD), 2);

		/// <summary>
		/// -1 means no group. GxlGroupPrp returns null for any negative value, while SetTextColor
		/// also treats 0 as missing when IsGxlGroup is set.
		/// </summary>
		[ColumnInfo(Name = "GxId", ColumnNumber = 308)]
		[ItemPropertySerializable]
		public int GxId { get; set; } = -1;

		[PropertyOrder(202)]
		[ColumnInfo(Name = "Voltage", Text = WireCommonLocalizationDictionary.Voltage, ColumnNumber = 22, Width = 20)]
		[Property(Text = WireCommonLocalizationDictionary.Voltage, Description = WireCommonLocalizationDictionary.Voltage, Category = ElsLocalizationDictionary.Technological, ReadOnly = true)]
		[ItemPropertySerializable]
		[IgnoreInImport]
		[EvosProperty(typeof(EvosRatedOperatingVoltagePropertySetter), false)]
		public double Voltage
		{
			// Voltage is always derived from PhaseCount through VoltageData, and the empty setter
			// discards any value written by deserialization.
			get => PhaseCount == PhaseCountEnum.ONE ? VoltageData.OnePhaseVoltage : VoltageData.ThreePhaseVoltage;
			set { }
		}

		[PropertyOrder(203)]
		[ColumnInfo(Name = "PhaseCount", Text = ElsLocalizationDictionary.PhaseCount, ColumnNumber = 23, Width = 10)]
		[Property(Text = ElsLocalizationDictionary.PhaseCount, Description = WireCommonLocalizationDictionary.PhaseCount, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosPhaseCountPropertySetter), false)]
		public PhaseCountEnum PhaseCount { get; set; } = PhaseCountEnum.THREE;

		[PropertyOrder(204)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsEngine))]
		[ColumnInfo(Name = "FrequencyCountStr", Text = ElsLocalizationDictionary.FrequencyCountStr, ColumnNumber = 24, Width = 20)]
		[Property(Text = ElsLocalizationDictionary.FrequencyCountStr, Category = ElsLocalizationDictionary.Technological, Description = ElsLocalizationDictionary.FrequencyCountStr)]
		[ItemPropertySerializable]
		public string FrequencyCountStr { get; set; } = string.Empty;
		/// <summary>
		/// Stored as a full-precision value; the grid edits it through CosPhiProp.
		/// </summary>
		[ColumnInfo(Name = "CosPhi", Text = ElsLocalizationDictionary.CosPhi, ColumnNumber = 25, Width = 20)]
		[ItemPropertySerializable]
		public double CosPhi
		{
			get
			{
				// Heating always reports 1, whatever is stored.
				if (LoadCategory == LoadingCategory.Heating)
				{
					return 1;
				}
				return _cosPhi;
			}
			set
			{
				// The input is clamped to 0.01..1 before the equality check: 1.2 becomes 1 and 0
				// becomes 0.01. Only the initial -1 can therefore be negative.
				if (value > 1)
				{
					value = 1;
				}
				if (value < 0.01)
				{
					value = 0.01;
				}

				if (_cosPhi.EqualsWithEpsilon(value, 1e-05))
				{
					return;
				}

				_cosPhi = value;
				SetItemText();
			}
		}
		/// <summary>
		/// -1 marks the value as not yet set; SetTextColor paints the text red while CosPhi is
		/// below 0.
		/// </summary>
		private double _cosPhi = -1;

		[DynamicPropertyFilter(typeof(LoadingCategoryIsEngineOrComplexOrBoard))]
		[PropertyOrder(205)]
		[Property(Text = ElsLocalizationDictionary.CosPhi, Description = ElsLocalizationDictionary.CosPhiProp, Category = ElsLocalizationDictionary.Technological, PropertyImageProviderType = typeof(TechnicalEquipPropertyImageProvider))]
		[EvosProperty(typeof(EvosPowerFactorCosPhiPropertySetter), false)]
		public double CosPhiProp
		{
			// Display copy rounded to two decimals (0.876 shows as 0.88). Writes go through the
			// clamping CosPhi setter.
			get => Round(CosPhi, 2);
			set => CosPhi = value;
		}

		[DynamicPropertyFilter(typeof(LoadingCategoryIsEngine))]
		[PropertyOrder(206)]
		[ColumnInfo(Name = "KPD", Text = ElsLocalizationDictionary.KPD, ColumnNumber = 26, Width = 10)]
		[Property(Text = ElsLocalizationDictionary.KPD, Description = ElsLocalizationDictionary.KPD, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosEfficiencyPropertySetter), false)]
		public double KPD
		{
			get
			{
				// Only Engine reports the stored efficiency; every other category reports 1, even
				// though the setter still stores and clamps to 0.01..1.
				if (LoadCategory != LoadingCategory.Engine)
				{
					return 1;
				}
				return _kpd;
			}
			set
			{
				if (value > 1)
				{
					value = 1;
				}
				if (value < 0.01)
				{
					value = 0.01;
				}

				if (_kpd.EqualsWithEpsilon(value, 1e-05))
				{
					return;
				}

				_kpd = value;
				SetItemText();
			}
		}

		private double _kpd = 1;

		[DynamicPropertyFilter(typeof(LoadingCategoryIsEngineOrComplex))]
		[PropertyOrder(207)]
		[ColumnInfo(Name = "StarterCurrent", Text = ElsLocalizationDictionary.StartCurrentAndNominalCurrentRatio, ColumnNumber = 27, Width = 20)]
		[Property(Text = ElsLocalizationDictionary.StartCurrentAndNominalCurrentRatio, Description = ElsLocalizationDictionary.StartCurrentAndNominalCurrentRatioProp, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosStarterCurrentRatioPropertySetter), false)]
		public double StartCurrentCoef
		{
			get
			{
				// Board and Heating always report 1. The setter only raises values below 1 to 1
				// (0.5 becomes 1), has no upper limit and calls no SetItemText.
				if (LoadCategory == LoadingCategory.Board)
				{
					return 1.0;
				}
				if (LoadCategory == LoadingCategory.Heating)
				{
					return 1.0;
				}
				return _startCurrentCoef;
			}
			set
			{
				if (value < 1)
				{
					value = 1;
				}
				_startCurrentCoef = value;
			}
		}

		private double _startCurrentCoef = 1;

		[DynamicPropertyFilter(typeof(PhaseCountIsThreeAndLoadingCategoryIsNotBoard))]
		[PropertyOrder(208)]
		[ColumnInfo(Name = "HasWorkNull", Text = ElsLocalizationDictionary.NPhaseProp, ColumnNumber = 28, Width = 20)]
		[Property(Text = ElsLocalizationDictionary.NPhaseProp, Description = ElsLocalizationDictionary.NPhaseProp, Category = ElsLocalizationDictionary.Technological)]
		[ItemPropertySerializable]
		public bool HasWorkN
		{
			get
			{
				// A Board always reports a working neutral, whatever is stored.
				if (LoadCategory == LoadingCategory.Board)
				{
					return true;
				}
				return _hasWorkNull;
			}
			set => _hasWorkNull = value;
		}

		[PropertyOrder(300)]
		[DynamicPropertyFilter(typeof(IsKiAndLoadingCategoryIsNotBoard))]
		[ColumnInfo(Name = "Ki", Text = ElsLocalizationDictionary.Ki, ColumnNumber = 30, Width = 20)]
		[Property(Text = ElsLocalizationDictionary.Ki, Description = ElsLocalizationDictionary.KiProp, Category = ElsDb.TEP, PropertyImageProviderType = typeof(TechnicalEquipPropertyImageProvider))]
		[ItemPropertySerializable]
		public double Ki
		{
			get
			{
				// A Board always reports 1. For other categories the setter clamps to 0..1, and
				// the -1 default marks the value as unset: SetTextColor shows red while Ki is
				// below 0 and IsKi holds.
				if (LoadCategory == LoadingCategory.Board)
				{
					return 1;
				}

				return _Ki;
			}
			set
			{
				if (value > 1)
				{
					value = 1;
				}
				if (value < 0)
				{
					value = 0;
				}
				if (_Ki.EqualsWithEpsilon(value, 1e-05))
				{
					return;
				}

				_Ki = value;
				SetItemText();
			}
		}
		private double _Ki = -1;

		[Property(Text = "IsKi", ReadOnly = true, Visible = false)]
		public bool IsKi => _gxlSetter?.IsRtmCalculation ?? true;

		[PropertyOrder(300)]
		[DynamicPropertyFilter(typeof(IsTep))]
		[ColumnInfo(Name = "ТЭП: Категория", Text = ElsLocalizationDictionary.TepCategory, ColumnNumber = 37)]
		[Property(Text = ElsLocalizationDictionary.TepCategory, Description = ElsLocalizationDictionary.TepCategory, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		[IgnoreInImport]
		public TepWorkModeEnum TepCategory { get; set; }

		[Property(Text = ElsLocalizationDictionary.IsDeleted, Category = ElsLocalizationDictionary.IsRtm, Visible = false)]
		public bool IsDeleted { get; set; }

		[PropertyOrder(300)]
		[DynamicPropertyFilter(typeof(IsGlxGroupAndIsShowGxProp))]
		[Property(Text = ElsLocalizationDictionary.GxProp, Category = ElsDb.TEP, EditorType = typeof(Electrica.ElAppAddIn.GxSettings.GxEditor), PropertyImageProviderType = typeof(TechnicalEquipPropertyImageProvider))]
		[IgnoreInImport]
		public GxlGroup? GxlGroupPrp
		{
			// Resolves the group through _gxlSetter. It returns null when GxId is negative or when
			// the object found is not a GxlGroup.
			get
			{
				if (GxId < 0)
				{
					return null;
				}
				return _gxlSetter?.FindGxlGroup(GxId) as GxlGroup;
			}
			set
			{
				// Null is ignored, so the group link cannot be cleared through this property;
				// assigning a group copies its Index into GxId.
				if (value == null)
				{
					return;
				}
				GxId = value.Index;
				SetItemText();
			}
		}

		[Property(Text = "IsGxlGroup", ReadOnly = true, Visible = false)]
		[IgnoreInImport]
		public bool IsGxlGroup => _gxlSetter?.IsSpCalculation ?? true;

		[PropertyOrder(301)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsNotBoard))]
		[Property(Text = ElsLocalizationDictionary.WorkSeasonality, Description = ElsLocalizationDictionary.WorkSeasonality, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public WorkSeasonality WorkSeasonality { get; set; }

		[PropertyOrder(302)]
		[ColumnInfo(Name = "WorkMode", Text = ElsLocalizationDictionary.WorkMode, ColumnNumber = 31, Width = 20)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsNotBoard))]
		[Property(Text = ElsLocalizationDictionary.WorkMode, Description = ElsLocalizationDictionary.WorkMode, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public BehaviourWorkEnum WorkMode
		{
			get
			{
				// A Board always reports LongTimeMode.
				if (LoadCategory == LoadingCategory.Board)
				{
					return BehaviourWorkEnum.LongTimeMode;
				}


				return _workMode;
			}
			set => _workMode = value;
		}
		private BehaviourWorkEnum _workMode;

		[PropertyOrder(303)]
		[ColumnInfo(Name = "PurposeWorkMode", Text = ElsLocalizationDictionary.PurposeWork, ColumnNumber = 32)]
		[Property(Text = ElsLocalizationDictionary.PurposeWork, Description = ElsLocalizationDictionary.PurposeWork, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public PurposeWorkEnum PurposeWorkMode
		{
			get => _purposeWorkMode;
			set
			{
				// Any mode other than RESERVE clears ReservedList before the mode is stored, so
				// reserve links survive only while the record is a reserve.
				if (value != PurposeWorkEnum.RESERVE)
				{
					ReservedList = string.Empty;
				}
				_purposeWorkMode = value;
			}
		}
		private PurposeWorkEnum _purposeWorkMode;

		/// <summary>
		/// Reserve IDs kept as one string, in the slash-separated form written by
		/// ReservedIdsToString.
		/// </summary>
		[ColumnInfo(Name = "ReservedList", Text = "ReservedList", ColumnNumber = 32)]
		[ItemPropertySerializable]
		public string ReservedList { get; set; } = string.Empty;

		public List<double> ReservedListIds
		{
			// Caches the parsed list keyed by the exact string it came from and parses again only
			// when ReservedList has changed. Callers receive the cached instance itself. If the
			// parser returned null, a new empty list is returned on each read instead.
			get
			{
				if (_processedReservedListIdsString == ReservedList)
				{
					if (_processedReservedListIds != null)
					{
						return _processedReservedListIds;
					}
					else
					{
						return new List<double>();
					}
				}
				else
				{
					_processedReservedListIds = StringToDoubleParser.ConvertStringToDoubleList(ReservedList);
					_processedReservedListIdsString = ReservedList;
					return _processedReservedListIds;
				}
			}
		}
		/// <summary>
		/// Cache key: the ReservedList text that _processedReservedListIds was parsed from. It
		/// starts null, so the first read always parses.
		/// </summary>
		private string? _processedReservedListIdsString;
		private List<double>? _processedReservedListIds;

		[PropertyOrder(304)]
		[DynamicPropertyFilter(typeof(PurposeWorkModeIsReserve))]
		[Property(Text = ElsLocalizationDictionary.DisplayedReserve, Description = ElsLocalizationDictionary.DisplayedReserve, Category = ElsDb.TEP, EditorType = typeof(SelectObjectEditor<DisplayReservedSelector>))]
		public string DisplayReservedStringPrp
		{
			// Works in two phases: the setter only keeps the typed text. The next read resolves
			// that text to IDs through TeService, writes them into ReservedList, clears the kept
			// text, and returns the display string built from the IDs. Until a read happens,
			// ReservedList is unchanged. Blank text just formats the existing list.
			get
			{
				List<int> ids;
				if (!string.IsNullOrWhiteSpace(_displayReservedStringPrp))
				{
					ids = TeService.GetIdListByDisplayReserverString(_displayReservedStringPrp);
					ReservedList = ReservedIdsToString(ids);
					_displayReservedStringPrp = string.Empty;
				}
				else
				{
					ids = StringToIntParser.ConvertStringToIntList(ReservedList);
				}

				return TeService.GetReservationListString(ids);
			}
			set
			{
				if (value == null)
				{
					return;
				}
				_displayReservedStringPrp = value;
			}
		}

		private string _displayReservedStringPrp = string.Empty;

		/// <summary>
		/// Opens the service's selection over the current IDs. A null result leaves ReservedList
		/// untouched, and the method always returns null.
		/// </summary>
		public string? SelectDisplayReservedStringPrp()
		{
			List<int>? ids = StringToIntParser.ConvertStringToIntList(ReservedList);
			ids = TeService.SelectTeReservationList(ids);
			if (ids != null)
			{
				ReservedList = ReservedIdsToString(ids);
			}

			return null;
		}

		/// <summary>
		/// Each int is widened to double and formatted by DoubleParser, and every item after the
		/// first is preceded by a slash, so three IDs yield three numbers and two slashes. Null or
		/// empty input gives an empty string.
		/// </summary>
		private string ReservedIdsToString(IEnumerable<int>? ids)
		{
			if (ids == null)
			{
				return string.Empty;
			}

			var result = string.Empty;
			foreach (var id in ids)
			{
				double value = id;
				if (!string.IsNullOrEmpty(result))
				{
					result += "/";
				}
				result += DoubleParser.ToString(value, (string?)null);
			}

			return result;
		}

		[PropertyOrder(305)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsNotBoard))]
		[ColumnInfo(Name = "StartTime", Text = ElsLocalizationDictionary.StartTime, ColumnNumber = 33)]
		[Property(Text = ElsLocalizationDictionary.StartTime, Description = ElsLocalizationDictionary.StartTime, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public double StartTime { get; set; }

		[PropertyOrder(306)]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsNotBoard))]
		[ColumnInfo(Name = "SelfStartTime", Text = ElsLocalizationDictionary.SelfStartTime, ColumnNumber = 34)]
		[Property(Text = ElsLocalizationDictionary.SelfStartTime, Description = ElsLocalizationDictionary.SelfStartTime, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public bool SelfStart { get; set; }

		[PropertyOrder(307)]
		[ColumnInfo(Name = "ServeCategory", Text = ElsLocalizationDictionary.SupplyServeCategory, ColumnNumber = 35)]
		[Property(Text = ElsLocalizationDictionary.SupplyServeCategory, Description = ElsLocalizationDictionary.SupplyServeCategory, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public SupplyServeCategory ServeCategory { get; set; }

		[PropertyOrder(308)]
		[ColumnInfo(Name = "Note", Text = ElsLocalizationDictionary.Note, ColumnNumber = 36)]
		[Property(Text = ElsLocalizationDictionary.Note, Description = ElsLocalizationDictionary.Note, Category = ElsDb.TEP)]
		[ItemPropertySerializable]
		public string Note { get; set; } = string.Empty;

		[PropertyOrder(309)]
		[ColumnInfo(Name = "LocalControl", Text = ElsLocalizationDictionary.HaveLocalControl, ColumnNumber = 309)]
		[ItemPropertySerializable]
		public bool LocalControl { get; set; }

		[PropertyOrder(310)]
		[ColumnInfo(Name = "LocalBoard", Text = ElsLocalizationDictionary.HaveLocalBoard, ColumnNumber = 310)]
		[ItemPropertySerializable]
		public bool LocalBoard { get; set; }

		[PropertyOrder(311)]
		[ColumnInfo(Name = "Switchgear", Text = ElsLocalizationDictionary.HaveSwitchgear, ColumnNumber = 40)]
		[ItemPropertySerializable]
		public bool Switchgear { get; set; }

		[PropertyOrder(312)]
		[ColumnInfo(Name = "CentralControl", Text = ElsLocalizationDictionary.HaveCentralControl, ColumnNumber = 41)]
		[ItemPropertySerializable]
		public bool CentralControl { get; set; }

		[PropertyOrder(313)]
		[ColumnInfo(Name = "EmergyStop", Text = ElsLocalizationDictionary.EmergyStop, ColumnNumber = 42)]
		[ItemPropertySerializable]
		public bool EmergyStop { get; set; }

		[PropertyOrder(400)]
		[ColumnInfo(Name = "EquipX", Text = "X", ColumnNumber = 43, Width = 10)]
		[Property(Text = "X", Description = "X", Category = ElsLocalizationDictionary.TechEquipLocation)]
		[ItemPropertySerializable]
		public double EquipX { get; set; }

		[PropertyOrder(401)]
		[ColumnInfo(Name = "EquipY", Text = "Y", ColumnNumber = 44, Width = 10)]
		[Property(Text = "Y", Description = "Y", Category = ElsLocalizationDictionary.TechEquipLocation)]
		[ItemPropertySerializable]
		public double EquipY { get; set; }

		[PropertyOrder(402)]
		[ColumnInfo(Name = "EquipZ", Text = "Z", ColumnNumber = 45, Width = 10)]
		[Property(Text = "Z", Description = "Z", Category = ElsLocalizationDictionary.TechEquipLocation)]
		[ItemPropertySerializable]
		public double EquipZ { get; set; }

		/// <summary>
		/// Stored as a double; the grid shows and edits it as an integer through FloorNumberProp.
		/// </summary>
		[ItemPropertySerializable]
		public double FloorNumber { get; set; }

		[PropertyOrder(404)]
		[Property(Text = CaeProjectLocalizationDictionary.FloorNumber, Description = CaeProjectLocalizationDictionary.FloorNumber, Category = ElsLocalizationDictionary.TechEquipLocation)]
		public int FloorNumberProp
		{
			// A stored 2.6 is shown as 3, and writing through this property drops any fraction.
			get => (int)FloorNumber.Round(0);
			set => FloorNumber = value;
		}

		[PropertyOrder(405)]
		[Property(Text = ElsLocalizationDictionary.BuildingNumber, Description = ElsLocalizationDictionary.BuildingNumber, Category = ElsLocalizationDictionary.TechEquipLocation)]
		[ItemPropertySerializable]
		public int BuildingNumber { get; set; }

		[PropertyOrder(406)]
		[Property(Text = ElsLocalizationDictionary.MyConsumersCount, Description = ElsLocalizationDictionary.MyConsumersCount, Category = ElsLocalizationDictionary.TechEquipLocation, ReadOnly = true)]
		[IgnoreInImport]
		public int MyConsumersCount => MyConsumers.Count;

		[PropertyOrder(117)]
		[Property(Text = PlatformLocalizationDictionary.UseSocket, Category = ElsLocalizationDictionary.DbProperties, ReadOnly = false)]
		[ItemPropertySerializable]
		public bool UseSocket { get; set; }

		[PropertyOrder(118)]
		[Property(Text = PlatformLocalizationDictionary.DbSocketId, Category = ElsLocalizationDictionary.DbProperties, EditorType = typeof(DbIdEditorT<DbElSocket>), HasResetMenuItem = true)]
		[ColumnInfo(Name = "DbSocketId", Text = PlatformLocalizationDictionary.DbSocketId, ColumnNumber = 410)]
		[TypeConverter(typeof(DbIdConverter<DbElSocket>))]
		[DynamicPropertyFilter(typeof(IsUsingSocket))]
		[ItemPropertySerializable]
		public int DbSocketId { get; set; } = -1;

		[PropertyOrder(119)]
		[Property(Text = PlatformLocalizationDictionary.ElSocketSchemeUgoName, Category = ElsLocalizationDictionary.DbProperties, HasResetMenuItem = true)]
		[ColumnInfo(Name = "ElSocketSchemeUgoName", Text = PlatformLocalizationDictionary.ElSocketSchemeUgoName, ColumnNumber = 411)]
		[Editor(typeof(SelectObjectEditor<ElSocketUgoNameSelector>), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(IsUsingSocket))]
		[ItemPropertySerializable]
		public string ElSocketSchemeUgoName { get; set; } = string.Empty;

		[PropertyOrder(119)]
		[Property(Text = PlatformLocalizationDictionary.ElEngineSchemeUgoName, Category = ElsLocalizationDictionary.DbProperties, HasResetMenuItem = true)]
		[ColumnInfo(Name = "ElEngineSchemeUgoName", Text = PlatformLocalizationDictionary.ElEngineSchemeUgoName, ColumnNumber = 412)]
		[Editor(typeof(SelectObjectEditor<TeSchemeUgoNameSelector<ElEngine>>), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsEngine))]
		[ItemPropertySerializable]
		public string ElEngineSchemeUgoName { get; set; } = string.Empty;

		[PropertyOrder(119)]
		[Property(Text = PlatformLocalizationDictionary.ElHeaterSchemeUgoName, Category = ElsLocalizationDictionary.DbProperties, HasResetMenuItem = true)]
		[ColumnInfo(Name = "ElHeaterSchemeUgoName", Text = PlatformLocalizationDictionary.ElHeaterSchemeUgoName, ColumnNumber = 413)]
		[Editor(typeof(SelectObjectEditor<TeSchemeUgoNameSelector<ElHeater>>), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsHeater))]
		[ItemPropertySerializable]
		public string ElHeaterSchemeUgoName { get; set; } = string.Empty;

		[PropertyOrder(119)]
		[Property(Text = PlatformLocalizationDictionary.ElComplexConsumerSchemeUgoName, Category = ElsLocalizationDictionary.DbProperties, HasResetMenuItem = true)]
		[ColumnInfo(Name = "ElComplexConsumerSchemeUgoName", Text = PlatformLocalizationDictionary.ElComplexConsumerSchemeUgoName, ColumnNumber = 414)]
		[Editor(typeof(SelectObjectEditor<TeSchemeUgoNameSelector<ElComplexConsumer>>), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsComplex))]
		[ItemPropertySerializable]
		public string ElComplexConsumerSchemeUgoName { get; set; } = string.Empty;

		[PropertyOrder(119)]
		[Property(Text = PlatformLocalizationDictionary.ElBoardSchemeUgoName, Category = ElsLocalizationDictionary.DbProperties, HasResetMenuItem = true)]
		[ColumnInfo(Name = "ElBoardSchemeUgoName", Text = PlatformLocalizationDictionary.ElBoardSchemeUgoName, ColumnNumber = 415)]
		[Editor(typeof(SelectObjectEditor<TeSchemeUgoNameSelector<ElDdConsumer>>), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(LoadingCategoryIsBoard))]
		[ItemPropertySerializable]
		public string ElBoardSchemeUgoName { get; set; } = string.Empty;

		[PropertyOrder(120)]
		[Property(Text = PlatformLocalizationDictionary.IntegrationGraphicDbId, Category = ElsLocalizationDictionary.DbProperties, HasResetMenuItem = true)]
		[ColumnInfo(Name = "GraphicDbId", Text = PlatformLocalizationDictionary.IntegrationGraphicDbId, ColumnNumber = 416)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<TechnicalEquipDbIdSelector>))]
		[ItemPropertySerializable]
		public int GraphicDbId { get; set; } = -1;

		/// <summary>
		/// Global IDs of the linked consumers. They drive the first icon, the record colour and
		/// whether show-on-plan is enabled. The list is not marked for serialization.
		/// </summary>
		public List<GlobalId> MyConsumers { get; } = new();

		/// <summary>
		/// Both dependencies are required. The parameterless constructor below resolves them from
		/// CwPlatform.
		/// </summary>
		public TechnicalEquip(
			IGxlSetter gxlSetter,
			IDatabaseProxyComponent databaseProxyComponent)
		{
			Guard.ThrowIf.Argument.IsNull(databaseProxyComponent);

			Guard.ThrowIf.Argument.IsNull(gxlSetter);

			_gxlSetter = gxlSetter;
			_databaseProxyComponent = databaseProxyComponent;
		}

		public TechnicalEquip()
			: this(
				CwPlatform.ResolveNotNull<IGxlSetter>(),
				CwPlatform.ResolveNotNull<IDatabaseProxyComponent>())
		{
		}


		public static void SetTeService(ITechnicalEquipService teService)
		{
			Guard.ThrowIf.Argument.IsNull(teService);

			_teServiceInner = teService;
		}

		/// <summary>
		/// Throws NullReferenceException until SetTeService has been called.
		/// </summary>
		public static ITechnicalEquipService TeService => _teServiceInner ?? throw new NullReferenceException();

		public int DbId
		{
			get { return GraphicDbId; }
		}



		[ColumnInfo(Name = "UnicId", Visible = false)]
		[ItemPropertySerializable]
		[IgnoreInImport]
		public int UnicId { get; set; }

		public Type GraphicDbIdType => typeof(DbGraphic);

		/// <summary>
		/// Looks up the graphic through a platform-resolved proxy by GraphicDbId. It returns null
		/// when the proxy yields no item or the item's object is not a DbGraphic.
		/// </summary>
		public DbGraphic DbGraphic => ((IItemObject)CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDataObject(GraphicDbIdType, GraphicDbId))?.Object as DbGraphic;

		public IDbGraphic Db3dView
		{
			get
			{
				// -1 means no linked graphic, so the lookup is skipped.
				if (GraphicDbId == -1)
				{
					return null;
				}
				return DbGraphic;
			}
		}

		/// <summary>
		/// Values are copied through the property setters, so clamps and SetItemText apply, and
		/// they are read through the source getters, so category overrides are copied as stored
		/// values. A source Ki of -1 arrives as 0 and a CosPhi of -1 arrives as 0.01, which loses
		/// the unset marker. PurposeWorkMode is set before ReservedList so the copied list is not
		/// cleared. Text is assigned last and overrides the text built along the way. The switch
		/// flags, WorkSeasonality, UseSocket, UnicId and MyConsumers are not copied.
		/// </summary>
		public void SetDataFrom(TechnicalEquip source)
		{
			DemandingDepartmen = source.DemandingDepartmen;
			Label = source.Label;
			NameTe = source.NameTe;
			GraphicDbId = source.GraphicDbId;
			LoadCategory = source.LoadCategory;
			MarkType = source.MarkType;
			Pnom = source.Pnom;
			PhaseCount = source.PhaseCount;
			FrequencyCountStr = source.FrequencyCountStr;
			CosPhi = source.CosPhi;
			KPD = source.KPD;
			StartCurrentCoef = source.StartCurrentCoef;
			HasWorkN = source.HasWorkN;
			TepCategory = source.TepCategory;
			Ki = source.Ki;
			WorkMode = source.WorkMode;
			PurposeWorkMode = source.PurposeWorkMode;
			ReservedList = source.ReservedList;
			StartTime = source.StartTime;
			SelfStart = source.SelfStart;
			ServeCategory = source.ServeCategory;
			Note = source.Note;
			Depth = source.Depth;
			Width = source.Width;
			Height = source.Height;
			DbSocketId = source.DbSocketId;
			ElSocketSchemeUgoName = source.ElSocketSchemeUgoName;
			ElEngineSchemeUgoName = source.ElEngineSchemeUgoName;
			ElHeaterSchemeUgoName = source.ElHeaterSchemeUgoName;
			ElComplexConsumerSchemeUgoName = source.ElComplexConsumerSchemeUgoName;
			ElBoardSchemeUgoName = source.ElBoardSchemeUgoName;
			EquipX = source.EquipX;
			EquipY = source.EquipY;
			EquipZ = source.EquipZ;
			FloorNumber = source.FloorNumber;
			BuildingNumber = source.BuildingNumber;
			GxId = source.GxId;
			Text = source.Text;
		}

		/// <summary>
		/// Fills the catalog values from an engine without changing LoadCategory, so the copied KPD
		/// is reported only if the category is already Engine. The graphic link is replaced, or
		/// reset to -1 when the engine has none.
		/// </summary>
		public void SetDataFrom(ElDbEngine engine)
		{
			MarkType = engine.Name;
			Pnom = engine.NominalPower;
			FrequencyCountStr = engine.NominalRotationFrequencyStr;
			CosPhi = engine.PowerCoef;
			KPD = engine.Efficiency;
			StartCurrentCoef = engine.StarterAndNominalCurrentRatio;
			PhaseCount = engine.PhaseCount;
			SetGraphicView(engine.DbGraphicRef);
		}

		/// <summary>
		/// A complex supplies no efficiency or rotation frequency; those keep their previous
		/// values.
		/// </summary>
		public void SetDataFrom(ElDbComplex complex)
		{
			MarkType = complex.Name;
			Pnom = complex.NominalPower;
			CosPhi = complex.PowerCoef;
			StartCurrentCoef = complex.StarterAndNominalCurrentRatio;
			PhaseCount = complex.PhaseCount;
			SetGraphicView(complex.DbGraphicRef);
		}

		/// <summary>
		/// A heater supplies only its name, power, phase count and graphic.
		/// </summary>
		public void SetDataFrom(ElDbHeater heater)
		{
			Guard.ThrowIf.Argument.IsNull(heater);
			MarkType = heater.Name;
			Pnom = heater.NominalPower;
			PhaseCount = heater.PhaseCount;
			SetGraphicView(heater.DbGraphicRef);
		}

		private void SetGraphicView(DbGraphic? graphic)
		{
			if (graphic != null)
			{
				GraphicDbId = graphic.DbId;
			}
			else
			{
				GraphicDbId = -1;
			}
		}

		/// <summary>
		/// Label and NameTe are joined by five spaces ("M1" and "Pump" become "M1     Pump"). The
		/// colour is set before the change notification so listeners see both together.
		/// </summary>
		public void SetItemText()
		{
			Text = Label + "     " + NameTe;
			SetTextColor();
			OnTextChanged();
		}

		private void SetTextColor()
		{
			// The first failing check wins and turns the text red: empty NameTe, empty Label, a
			// negative CosPhi, a negative Ki while IsKi holds, or GxId of 0 or below while
			// IsGxlGroup holds. Otherwise the text is green.
			if (string.IsNullOrEmpty(NameTe))
			{
				TextColor = CwColors.Red;
				return;
			}
			if (string.IsNullOrEmpty(Label))
			{
				TextColor = CwColors.Red;
				return;
			}
			if (CosPhi < 0)
			{
				TextColor = CwColors.Red;
				return;
			}
			if (Ki < 0 && IsKi)
			{
				TextColor = CwColors.Red;
				return;
			}
			if (GxId <= 0 && IsGxlGroup)
			{
				TextColor = CwColors.Red;
				return;
			}
			TextColor = CwColors.Green;
		}

		public override string ToString()
		{
			return Text;
		}

		/// <summary>
		/// Compares a subset of the data, with doubles equal within 1e-05. It compares reported
		/// values, so category overrides count. Label, location, dimensions and scheme names are
		/// not compared.
		/// </summary>
		public bool IsEqualRecord([NotNull] TechnicalEquip rec)
		{
			if (NameTe != rec.NameTe)
				return false;
			if (!Pnom.EqualsWithEpsilon(rec.Pnom, 1e-05))
				return false;
			if (!CosPhi.EqualsWithEpsilon(rec.CosPhi, 1e-05))
				return false;
			if (PhaseCount != rec.PhaseCount)
				return false;
			if (MarkType != rec.MarkType)
				return false;
			if (!Ki.EqualsWithEpsilon(rec.Ki, 1e-05))
				return false;
			if (!KPD.EqualsWithEpsilon(rec.KPD, 1e-05))
				return false;
			if (LoadCategory != rec.LoadCategory)
				return false;
			if (WorkMode != rec.WorkMode)
				return false;
			if (PurposeWorkMode != rec.PurposeWorkMode)
				return false;
			if (GxId != rec.GxId)
				return false;

			return true;
		}


		public ElConsumerData? GetConsumerData(IAcadNet net)
		{
			GxlGroup? gxl = null;
			// With SP calculation on, a record whose GxId resolves to no GxlGroup produces no
			// consumer data at all.
			if (IsGxlGroup)
			{
				if (_gxlSetter != null)
				{
					gxl = _gxlSetter.FindGxlGroup(GxId) as GxlGroup;
				}
				if (gxl == null)
				{
					return null;
				}
			}

			ElLoadingEq load;
			switch (LoadCategory)
			{
				case LoadingCategory.Board:
					load = new ElDdConsumer(net);
					break;
				case LoadingCategory.Complex:
					load = new ElComplexConsumer(net);
					break;
				case LoadingCategory.Engine:
					load = new ElEngine(net);
					break;
				case LoadingCategory.Heating:
					load = new ElHeater(net);
					break;
				// Unknown categories fall back to a heater load, unlike Images, which throws for
				// them.
				default:
					load = new ElHeater(net);
					break;
			}

			load.RtmId = UnicId;
			// The consumer ID pairs a default GlobalId with UnicId, which also becomes the RTM ID
			// on both the load and the data.
			var retval = new ElConsumerData(new ElConsumerDataContainer())
			{
				ConsumerId = new ConsumerId(default(GlobalId), UnicId),
				ConsumerObject = load,
				GxId = GxId,
				TechEquip = this,
				RtmId = UnicId,
				Pnom = Pnom,
				CosPhi = CosPhi
			};
			if (gxl != null)
			{
				retval.ObjCategory = gxl.GxCategory;
				// The group's cos phi replaces the record's only when the group has UseCos set.
				// Without a group, the category is always Ep.
				if (gxl.UseCos)
				{
					retval.CosPhi = gxl.CosPhi;
				}
			}
			else
			{
				retval.ObjCategory = ElObjCategory.Ep;
			}

			retval.Kpd = KPD;
			retval.Kstart = StartCurrentCoef;
			retval.Text = ToString();
			retval.Ki = Ki;
			return retval;
		}

		CwColor IRecordColor.RecordColor
		{
			get
			{
				// Chocolate marks equipment with no linked consumers; writes through the interface
				// are ignored.
				if (MyConsumers.Count == 0)
				{
					return CwColors.Chocolate;
				}
				return CwColors.Green;
			}
			set { }
		}

		public override IEnumerable<Enum> Images
		{
			get
			{
				var retval = new List<Enum>();

				// The first icon shows how many consumers are linked (none, one or several), and
				// the second shows the load category.
				switch (MyConsumersCount)
				{
					case 0:
						retval.Add(WireCommonImages.TechEquipIcon);
						break;
					case 1:
						retval.Add(ElectricaImages.TE);
						break;
					default:
						retval.Add(ElectricaImages.Group);
						break;
				}

				switch (LoadCategory)
				{
					case LoadingCategory.Engine:
						retval.Add(ElectricaImages.Engine);
						break;
					case LoadingCategory.Heating:
						retval.Add(ElectricaImages.Heater);
						break;
					case LoadingCategory.Complex:
						retval.Add(ElectricaImages.ComplexConsumer);
						break;
					case LoadingCategory.Board:
						retval.Add(ElectricaImages.ElDdConsumer);
						break;
					default:
						// An undefined LoadingCategory value throws here.
						throw new ArgumentOutOfRangeException();
				}

				return retval;
			}
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var retval = new List<ContextMenuCommandItem>();

			// Both placement commands are enabled only while TeService.IsOneWindow holds; any
			// TeService call throws if the service was never set.
			var item = new ContextMenuCommandItem("_setOnPlan",
				CadToolwareLocalizationDictionary.EquipmentOnPlanSetting.GetLocalizedString())
			{
				ClickDelegate = _ => SetOnPlan(),
				Image = CaeImages.Image_002_TechConnect,
				Enabled = CanEquipSetOnPlan()
			};
			retval.Add(item);

			var item1 = new ContextMenuCommandItem("_showOnPlan",
				CadToolwareLocalizationDictionary.ShowOnPlan.GetLocalizedString())
			{
				ClickDelegate = _ => ShowConsumersOnPlan(),
				Image = WireCommonImages.IconFind16, 
				Enabled = MyConsumers.Count > 0 & TeService.IsOneWindow()
			};
			retval.Add(item1);

			var item2 = new ContextMenuCommandItem("_setOnPlanAutomatically",
				CaeModelLocalizationDictionary.SetOnPlanAutomatically.GetLocalizedString())
			{
				ClickDelegate = _ => SetOnPlanAutomatically(),
				Image = CaeImages.Image_002_TechConnect,
				Enabled = CanEquipSetOnPlan()
			};
			retval.Add(item2);

			return retval;
		}

		public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
		{
			var retval = new List<ContextMenuCommandItem>();
			// An empty selection gives no menu. Otherwise only the automatic placement command is
			// offered, and it acts on whatever TechnicalEquip items are in the selection.
			if (selectedObjects.Count == 0)
			{
				return retval;
			}

			var item2 = new ContextMenuCommandItem("_setOnPlanAutomatically",
				CaeModelLocalizationDictionary.SetOnPlanAutomatically.GetLocalizedString())
			{
				ClickDelegate = _ => SetOnPlanAutomatically(selectedObjects),
				Image = CaeImages.Image_002_TechConnect,
				Enabled = CanEquipSetOnPlan()
			};

			retval.Add(item2);

			return retval;
		}

		public bool CanEquipSetOnPlan()
		{
			return TeService.IsOneWindow();
		}

		private void ShowConsumersOnPlan()
		{
			TeService.ShowObjectsOnPlan(MyConsumers);
		}

		private void SetOnPlanAutomatically()
		{
			CwPlatform.ResolveNotNull<ITechnicalEquipSetService>().SetOnPlanAutomatically(new List<TechnicalEquip>() { this });
		}

		private void SetOnPlanAutomatically(IReadOnlyList<IItem> items)
		{
			// Selected items of other types are filtered out, so a mixed selection places only
			// technical equipment.
			var teSource = items.OfType<TechnicalEquip>().ToList();
			CwPlatform.ResolveNotNull<ITechnicalEquipSetService>().SetOnPlanAutomatically(teSource);
		}

		private void SetOnPlan()
		{
			TeService.SetOnPlan(this);
		}

		[PropertyOrder(100)]
		[ColumnInfo(Name = "Depth", Text = PlatformLocalizationDictionary.Depth, ColumnNumber = 46, Width = 10)]
		[Property(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Tech3DView)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), true)]
		public double Depth { get; set; }

		[PropertyOrder(110)]
		[ColumnInfo(Name = "Width", Text = PlatformLocalizationDictionary.Width, ColumnNumber = 47, Width = 10)]
		[Property(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Tech3DView)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosDimensionsWidthPropertySetter), true)]
		public double Width { get; set; }

		[PropertyOrder(120)]
		[ColumnInfo(Name = "Height", Text = PlatformLocalizationDictionary.Height, ColumnNumber = 48, Width = 10)]
		[Property(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Tech3DView)]
		[ItemPropertySerializable]
		[EvosProperty(typeof(EvosDimensionsHeightPropertySetter), true)]
		public double Height { get; set; }

		/// <summary>
		/// The interface reports the dimensions rotated: with Depth 1, Width 2 and Height 3, it
		/// reports Depth 2, Width 3 and Height 1.
		/// </summary>
		double IObjectWithDimensions.Depth => Width;

		double IObjectWithDimensions.Width => Height;

		double IObjectWithDimensions.Height => Depth;

		/// <summary>
		/// Refreshes the icons, colour and text notification without rebuilding Text, which keeps
		/// its last built or assigned value.
		/// </summary>
		public void Update()
		{
			OnImagesChanged();
			SetTextColor();
			OnTextChanged();
		}

		[EvosProperty(typeof(EvosTechnicalEquipCategoryPropertySetter), false)]
		public override string Category => base.Category;

		private sealed class DemandingDepartmenValues : ValueListConverterNonExclusive<TechnicalEquip, string>
		{
			protected override List<string> GetValues(TechnicalEquip? objects)
			{
				// Offers every distinct department already entered across all records from the
				// service.
				return TechnicalEquip.TeService.GetTeList().Select(te => te.DemandingDepartmen).Distinct().ToList();
			}
		}
	}
}
