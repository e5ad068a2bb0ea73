/*
 * Defines the settings of a tray mounting knot: enums for where the knot is fixed and how many
 * stands hold its tiers, plus interfaces for a stand, a plain source and the knot's utility set.
 * IDbScsGutterUtilitySet is the record that is edited and stored, and its attributes give each
 * property's category, order, default and caption key. Stand and utility set are linked through
 * IDbGcKnotStand.DbScsGutterUtilitySet and the Stand property. GetPlain yields a plain for a given
 * level number and number string.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Data.Database_kits;
using System.ComponentModel;
using Prisarix.Platform.Localization;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
	/// <summary>
	/// CEIL, WALL and GROUND take 0, 1 and 2 and get captions; NO is set to 3 explicitly, one past
	/// GROUND.
	/// </summary>
	[Enum(new object[] {DbGcKnotInstallType.CEIL,WireCommonLocalizationDictionary.Cell,DbGcKnotInstallType.WALL,WireCommonLocalizationDictionary.Wall,DbGcKnotInstallType.GROUND,WireCommonLocalizationDictionary.Floor})]
	public enum DbGcKnotInstallType { CEIL,WALL,GROUND,
		// No install type: the tier plain reads it with a C-bracket and no stand. Not in the list above,
		// so it is not offered for choice.
		NO = 3 }

	/// <summary>
	/// ONE, TWO and BACK_TO_BACK take 0, 1 and 2; ONE is the default for StructureType below.
	/// </summary>
	[Enum(new object[]{DbGcKnotStandStructureType.ONE,WireCommonLocalizationDictionary._1Несущее,DbGcKnotStandStructureType.TWO,WireCommonLocalizationDictionary._2Несущих_поКраям_,DbGcKnotStandStructureType.BACK_TO_BACK,WireCommonLocalizationDictionary._2Несущих_спинаКСпине_})]
	public enum DbGcKnotStandStructureType{ONE,TWO,BACK_TO_BACK}

	/// <summary>
	/// Two read-only flags that a plain source reports for its profile and series properties.
	/// </summary>
	public interface IDbGcKnotPlainProvider
	{
		bool IsProfileVisible{get;}
		bool IsSeriaVisible{get;}
	}

	/// <summary>
	/// A kit item that links back to its knot's utility set and reports, through two read-only
	/// flags, whether the material and bolting tables apply.
	/// </summary>
	public interface IDbGcKnotStand:IDbKitItem
	{
		IDbScsGutterUtilitySet DbScsGutterUtilitySet{get;}
		bool IsMaterialTable{get;}
		bool IsBoltingTable{get;}
	}

	/// <summary>
	/// Besides its fields, the utility set is a composite item, a kit and a source of property
	/// change notifications.
	/// </summary>
	public interface IDbScsGutterUtilitySet:IItemComposite,INotifyPropertyChanged,IDbKit
	{
		/// <summary>
		/// Order values, not declaration order, set the layout: StandType is 100, StructureType 101
		/// and LevelType 102, so StructureType sits between these two.
		/// </summary>
		[DatabaseSerializable][Reflection.PropertyOrderAttribute(100)][DataFieldPrimitive(Category = WireCommonLocalizationDictionary.СоставКрепления,
		                                                                                  DefaultValue = DbGcKnotStandType.POST,
		                                                                                  Text = WireCommonLocalizationDictionary.ТипКрепленияЯрусов)] DbGcKnotStandType StandType{get;set;}
		
		[DatabaseSerializable][Reflection.PropertyOrderAttribute(102)][DataFieldPrimitive(Category = WireCommonLocalizationDictionary.СоставКрепления,
		                                                                                  DefaultValue = DbGcKnotLevelType.CONSOLE,
		                                                                                  Text = WireCommonLocalizationDictionary.ТипНесущегоЭлемента)] DbGcKnotLevelType LevelType{get;set;}
		
		/// <summary>
		/// Unlike StandType, LevelType and StructureType, this property, InstallType and KnotType
		/// carry no DatabaseSerializable attribute; all three share order 103, so order alone does
		/// not separate them.
		/// </summary>
		[Reflection.PropertyOrderAttribute(103)][DataFieldPrimitive(Category = WireCommonLocalizationDictionary.СтруктураУзлаКрепления,
		                                                                    Text = WireCommonLocalizationDictionary.КоличествоЯрусов)] int LevelCount{get;set;}
		
		[DatabaseSerializable][Reflection.PropertyOrderAttribute(101)][DataFieldPrimitive(Category = WireCommonLocalizationDictionary.СоставКрепления,
		                                                                                  DefaultValue = DbGcKnotStandStructureType.ONE,
		                                                                                  Text = WireCommonLocalizationDictionary.КоличествоКрепленийЯрусов)] DbGcKnotStandStructureType StructureType{get;set;}
		
		/// <summary>
		/// Has no field or order attribute, so it is only a read-only link to the stand.
		/// </summary>
		DbGcKnotStand Stand{get;}
		
		/// <summary>
		/// Defaults to CEIL; NO cannot be chosen here because the enum's attribute lists only three
		/// members.
		/// </summary>
		[Reflection.PropertyOrderAttribute(103)][DataFieldPrimitive(Category = WireCommonLocalizationDictionary.СтруктураУзлаКрепления,
		                                                                                  DefaultValue = DbGcKnotInstallType.CEIL,
		                                                                                  Text = WireCommonLocalizationDictionary.Крепление)] DbGcKnotInstallType InstallType{get;set;}
		
		[Reflection.PropertyOrderAttribute(103)][DataFieldPrimitive(Category = WireCommonLocalizationDictionary.СтруктураУзлаКрепления,
		                                                                                  DefaultValue = ScsGcStandType.ONE_SIDE,
		                                                                                  Text = WireCommonLocalizationDictionary.Односторонняя_Двухсторонняя)] ScsGcStandType KnotType{get;set;}

		/// <summary>
		/// The Name in the attribute, not the property name, sets the field: DbLabel is stored as
		/// DbName, DbName as DbDescription and DbDescription as Description.
		/// </summary>
		[Reflection.PropertyOrderAttribute(100)][DataFieldPrimitive(Text=PlatformLocalizationDictionary.Name,Name = "DbName",Main=true,Category=PlatformLocalizationDictionary.Общие)] string DbLabel{get;set;}
		[Reflection.PropertyOrderAttribute(101)][DataFieldPrimitive(Text=PlatformLocalizationDictionary.Description,Name = "DbDescription", Category=PlatformLocalizationDictionary.Общие,MaxLength = 4096)] string DbName{get;set;}
		[Reflection.PropertyOrderAttribute(102)][DataFieldPrimitive(Name = "Description",Text=PlatformLocalizationDictionary.Comment,Category=PlatformLocalizationDictionary.Общие,MaxLength = 4096,EditorType = typeof(MultilineEditor))] string DbDescription{get;set;}
		/// <summary>
		/// Suggested values come from DbCurrentFieldValueListConverter&lt;string&gt;, and
		/// DataOldPrimitiveTableFieldName ties three more field names to this value.
		/// </summary>
		[Reflection.PropertyOrderAttribute(104)][DataFieldPrimitive(Category=PlatformLocalizationDictionary.Общие,Description = PlatformLocalizationDictionary.CatalogTip,TypeConverter = typeof(DbCurrentFieldValueListConverter<string>),Text = PlatformLocalizationDictionary.Catalog,MaxLength = 4096),DataOldPrimitiveTableFieldName("PrevDbCatalog",
		                                                     "CurrentDbCatalog",
		                                                     "DbCatalog")] string DbCatalog{get;set;}
		/// <summary>
		/// The main image of the record, with a reset menu item, also matched to the image field
		/// name DbImage.
		/// </summary>
		[Reflection.PropertyOrderAttribute(105)][DataOldImageFieldName("DbImage")][DataFieldParent(Text=PlatformLocalizationDictionary.ImageRef,Category=PlatformLocalizationDictionary.Общие,MainImage=true,HasResetMenuItem=true)] DbImages DbImageRef{get;set;}


		/// <summary>
		/// Hidden by Visible=false and marked NotSerialize in its DatabaseSerializable attribute,
		/// though it still has a caption and its own category at order 201.
		/// </summary>
		[Reflection.PropertyOrderAttribute(201)][DataFieldPrimitive(Text=WireCommonLocalizationDictionary.СерияНесущегоЭлемента,Visible=false,Category=WireCommonLocalizationDictionary.СерияКонфигурации)][DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
		string Seria {
			get;
			set;
		}
		/// <summary>
		/// Получить очередную опору при генерации  	
		/// </summary>
		DbGcKnotPlain GetPlain(int levelNumber, string number);
	}
}
