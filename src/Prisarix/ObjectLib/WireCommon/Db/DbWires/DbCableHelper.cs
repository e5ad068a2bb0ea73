using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Drawing;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
	/// <summary>
	/// Also starts at 1, so 0 is not a named CordTypeEnum.
	/// </summary>
	[Enum(new object[] { CordTypeEnum.CUPRUM, WireCommonLocalizationDictionary.Медный, CordTypeEnum.OPTIC, WireCommonLocalizationDictionary.Оптический })]
	public enum CordTypeEnum { CUPRUM = 1, OPTIC = 2,
		// Members the callers name beyond the ones above.
		COMMON = 3,
		Copper = CUPRUM,
		Exterior = 5,
		Interior = 6,
		Optical = OPTIC,
		UTP_CABLE = 8,
		Utp = 9,
		Cuprum = CUPRUM,
		Optic = OPTIC,
		// A cable's medium under the checks' other names (ElWire.EnvType gives only CUPRUM or OPTIC): the OPS cord check
		// requires the resistance of a copper cord (Night), the SCS UTP length check lets an optical one (InBlock) pass.
		Night = CUPRUM,
		InBlock = OPTIC };

	/// <summary>
	/// Explicit values 0 to 3. DbWireCategory.OPTIC is a different type from CordTypeEnum.OPTIC and
	/// does not convert to it implicitly.
	/// </summary>
	[Enum(new object[] { DbWireCategory.POWER, WireCommonLocalizationDictionary.Силовой, DbWireCategory.CONTROL, WireCommonLocalizationDictionary.Контрольный, DbWireCategory.PAIR, WireCommonLocalizationDictionary.Пара_ВитаяПара, DbWireCategory.OPTIC, WireCommonLocalizationDictionary.Оптический })]
	public enum DbWireCategory { POWER = 0, CONTROL = 1, PAIR = 2, OPTIC = 3 }
	
	/// <summary>
	/// NOT_SET is 3, not 0. A zero value means NO_ARMOR, not "not set".
	/// </summary>
	[Enum(new object[] { ElWireArmorEnum.NO_ARMOR, WireCommonLocalizationDictionary.Небронированный, ElWireArmorEnum.ARMOR, WireCommonLocalizationDictionary.Бронированный, ElWireArmorEnum.SCREENED, WireCommonLocalizationDictionary.Экранированный, ElWireArmorEnum.NOT_SET, WireCommonLocalizationDictionary.НеЗадана })]
	public enum ElWireArmorEnum { NO_ARMOR = 0, ARMOR = 1, SCREENED = 2, NOT_SET = 3 };
	
	/// <summary>
	/// The display list does not follow numeric order: NOT_ROUND (1) comes first. Numbers are
	/// explicit, so the list order does not affect them.
	/// </summary>
	[Enum(new object[] { ElWireShapeEnum.NOT_ROUND, WireCommonLocalizationDictionary.НеЗадана, ElWireShapeEnum.ROUND, WireCommonLocalizationDictionary.Круглая, ElWireShapeEnum.SECTOR, WireCommonLocalizationDictionary.Секторная, ElWireShapeEnum.OTHER, WireCommonLocalizationDictionary.Другая })]
	public enum ElWireShapeEnum { ROUND = 0, NOT_ROUND = 1, SECTOR = 2, PLAIN = 3, OTHER = 4 };
	
	/// <summary>
	/// Explicit 0 and 1; SINGLE_THREAD is the default.
	/// </summary>
	[Enum(new object[] { ElWireThreadType.SINGLE_THREAD, WireCommonLocalizationDictionary.Однопроволочная, ElWireThreadType.MULTY_THREAD, WireCommonLocalizationDictionary.Многопроволочная })]
	public enum ElWireThreadType { SINGLE_THREAD = 0, MULTY_THREAD = 1 };

	/// <summary>
	/// Cable data exposed for notes and fields. Every member is read-only except DbName.
	/// </summary>
	public interface IDbCable
	{
		/// <summary>
		/// Код проводника из БД (назначается только при занесении записи в БД). 
		/// После назначения является признаком того, что изделие уже сохранено в БД.
		/// </summary>
		[Prisarix.Reflection.Property(Text= PlatformLocalizationDictionary.Code)]int DbId{get;}
		/// <summary>
		/// The only settable member of this interface.
		/// </summary>
		[Prisarix.Studio.DocCore.NoteField(Text= PlatformLocalizationDictionary.Name)]string DbName{get;set;}
		[Studio.DocCore.NoteField(Text = PlatformLocalizationDictionary.Mark)]string DbMarkName{get;}
		[NoteField(Text = WireCommonLocalizationDictionary.Сечение)]string DbSectionArea{get;}
		[NoteField(Text = WireCommonLocalizationDictionary.ОбозначениеПроводников)]string DbConductsDesignation{get;}
		/// <summary>
		/// Read-only double shown as a data field.
		/// </summary>
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрКабеля_Мм)]double Diameter{get;}


	}
	
	public interface IWireCategoryProvider
	{
		DbWireCategory WireCategory{get;}
	}

	/// <summary>
	/// A wire also reports its category. Conductor counts are given separately for L and PEN.
	/// </summary>
	public interface IElWire:IWireCategoryProvider
	{

		int ConductorsNumberL{get;}
		int ConductorsNumberPEN{get;}
		
		bool IsAutoSpecDescription{get;}


	}
}
