/*
 * Defines a catalogue data record for a bolting accessory. Its attributes place mass, package
 * count and accessory type in the property grid, and the accessory type is picked from a list of
 * current field values. CountPerBox replaces any non-positive value with 1. Category puts
 * DbOtherName in front of the base category, so records group under their accessory type.
 * SetEmptyObject stores one empty record in a static property that all instances share.
 */
using System;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;

[DataType(Text = WireCommonLocalizationDictionary.АксессуарыКрепления, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_КрепленияЛотков, 
	ExceptApplication = new ApplicationTypeEnum[] { (ApplicationTypeEnum)4 })]
public sealed class DbScsGcBoltingAccessoryUnits : DbAcadDbData, IDbImageProvider
{
	// Starts at 1.0 so a new record reports one item per package before any value is set.
	private double _countPerBox = 1.0;

	private string _dbOtherName = string.Empty;

	[PropertyOrder(300)]
	[DataFieldPrimitive(Text = PlatformLocalizationDictionary.MassInKg, Category = PlatformLocalizationDictionary.MechanicalData)]
	public override string Mass { get; set; } = string.Empty;

	public static IDbObject EmptyObjRef { get; private set; }

	[PropertyOrder(107)]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М, Category = PlatformLocalizationDictionary.GeneralParameters, DefaultValue = 1.0)]
	public double CountPerBox
	{
		get
		{
			// Any stored value of zero or less reads as 1, so callers never get a zero or negative
			// package count.
			if (_countPerBox <= 0.0)
			{
				return 1.0;
			}
			return _countPerBox;
		}
		set
		{
			// Non-positive input is replaced rather than rejected: setting 0 or -3 stores 1, while
			// 2.5 is kept.
			_countPerBox = ((value > 0.0) ? value : 1.0);
		}
	}

	[PropertyOrder(203)]
	[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипАксессуара, Category = PlatformLocalizationDictionary.TechnicalData, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
	[DataOldPrimitiveTableFieldName("PrevDbOtherName", "CurrentDbOtherName", "DbOtherName")]
	public string DbOtherName
	{
		get
		{
			return _dbOtherName;
		}
		set
		{
			// Assigned through SetCategoryChangedValue rather than directly, because Category is
			// built from this value.
			SetCategoryChangedValue(ref _dbOtherName, value);
		}
	}

	public override string Category
	{
		get
		{
			// A null or empty type leaves the base category alone. Otherwise the result is, for
			// example, "Clamp" + "\\" + base.
			if (string.IsNullOrEmpty(DbOtherName))
			{
				return base.Category;
			}
			return DbOtherName + "\\" + base.Category;
		}
	}

	public Enum Image => Images.Material;

	public override void SetEmptyObject(IDbObject emptyObject)
	{
		// The property is static, so the last call sets the empty record for every instance.
		EmptyObjRef = emptyObject;
	}
}
