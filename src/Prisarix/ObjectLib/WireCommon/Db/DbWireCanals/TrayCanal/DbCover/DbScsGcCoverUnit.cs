/*
 * Defines a catalogue data record for a tray cover. CoverType decides both which width fields the
 * property grid shows and which section folder the record appears under. The IsSimpleCover and
 * IsComplexCover filter types choose between the single CoverWidth and the pair of CoverWidth1 and
 * CoverWidth2. Category looks up a localized section name for each of the eight cover types and
 * puts it in front of the base category with a backslash. Any other value throws. CountPerBox uses
 * the same positive-only rule as the other tray records, and ToString shows the record by its
 * DbName.
 */
using System;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;

[DataType(Text = WireCommonLocalizationDictionary.Крышки, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки_СекцииСоединительные, 
	ExceptApplication = new ApplicationTypeEnum[] { (ApplicationTypeEnum)4 })]
public sealed class DbScsGcCoverUnit : DbAcadDbData, ICoverTypeProvider
{
	private double _countPerBox = 1.0;

	// Starts as BEND, which matches the DefaultValue declared on CoverType.
	private ScsGcCoverType _coverType = ScsGcCoverType.BEND;

	[PropertyOrder(300)]
	[DataFieldPrimitive(Text = PlatformLocalizationDictionary.MassInKg, Category = PlatformLocalizationDictionary.MechanicalData)]
	public override string Mass { get; set; } = string.Empty;

	public static IDbObject EmptyObjRef { get; private set; }

	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_Шт, Category = PlatformLocalizationDictionary.GeneralParameters, DefaultValue = 1.0)]
	public double CountPerBox
	{
		get
		{
			// A stored value of zero or less reads as 1, so the count is always positive.
			if (_countPerBox <= 0.0)
			{
				return 1.0;
			}
			return _countPerBox;
		}
		set
		{
			// Setting 0 or -1 stores 1; setting 10 stores 10.
			_countPerBox = ((value > 0.0) ? value : 1.0);
		}
	}

	[PropertyOrder(202)]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипКрышки, Category = PlatformLocalizationDictionary.TechnicalData, DefaultValue = ScsGcCoverType.BEND)]
	public ScsGcCoverType CoverType
	{
		get
		{
			return _coverType;
		}
		set
		{
			// Goes through SetCategoryChangedValue because Category depends on the cover type, so
			// changing the type moves the record to another section.
			SetCategoryChangedValue(ref _coverType, value);
		}
	}

	// Shown only when the IsSimpleCover filter reports the property visible.
	[PropertyOrder(401)]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsSimpleCover))]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаКрышки_Мм, Category = PlatformLocalizationDictionary.Dimensions)]
	public double CoverWidth { get; set; }

	// Shown only for complex covers, together with CoverWidth2.
	[PropertyOrder(403)]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsComplexCover))]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаОсновнойВетки_Мм, Category = PlatformLocalizationDictionary.Dimensions)]
	public double CoverWidth1 { get; set; }

	// Second width of a complex cover. It is hidden for simple covers by the same filter as
	// CoverWidth1.
	[PropertyOrder(404)]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsComplexCover))]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаОтходящейВетки_Мм, Category = PlatformLocalizationDictionary.Dimensions)]
	public double CoverWidth2 { get; set; }

	public override string Category
	{
		get
		{
			// Each case builds the localized section name + "\\" + base category. For TRIPLE, for
			// example, the path is the localized СекцииТ_образныеГоризонтальные text followed by
			// the base category.
			switch (CoverType)
			{
			case ScsGcCoverType.STRIGHT:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииПрямые) + "\\" + base.Category;
			case ScsGcCoverType.BEND:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииУгловыеГоризонтальные) + "\\" + base.Category;
			case ScsGcCoverType.VERTICAL_BEND_INNER:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииУгловыеВертикальныеВнутренние) + "\\" + base.Category;
			case ScsGcCoverType.VERTICAL_BEND_OUTER:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииУгловыеВертикальныеВнешние) + "\\" + base.Category;
			case ScsGcCoverType.TRIPLE:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииТ_образныеГоризонтальные) + "\\" + base.Category;
			case ScsGcCoverType.CROSS:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииХ_образныеГоризонтальные) + "\\" + base.Category;
			case ScsGcCoverType.HORIZONTAL_PASSAGE:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииПереходныеГоризонтальные) + "\\" + base.Category;
			case ScsGcCoverType.VERTICAL_PASSAGE:
				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцииПереходныеВертикальные) + "\\" + base.Category;
			// Any value outside the eight listed cases throws, so a new ScsGcCoverType member
			// needs its own case here before Category can be read for it.
			default:
				throw new ArgumentOutOfRangeException();
			}
		}
	}

	public override void SetEmptyObject(IDbObject emptyObject)
	{
		// The static setter means one empty record is shared by every cover instance.
		EmptyObjRef = emptyObject;
	}

	public override string ToString()
	{
		// Returns DbName rather than the category path, so lists show the record by name.
		return base.DbName;
	}
}
