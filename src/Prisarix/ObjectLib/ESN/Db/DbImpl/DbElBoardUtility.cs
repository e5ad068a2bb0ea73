/*
 * Describes a utility unit data type whose device type feeds two things at once: the category path
 * and the utility unit type. CurrentDeviceType is written through SetCategoryChangedValue, the
 * Category getter puts it in front of the base category with a backslash, and UtilityUnitType
 * hands back the same string unchanged. SetEmptyObject stores its argument in a static property,
 * so that value is shared by every instance of the type. Height, Width and Depth are plain
 * numbers, and Mass is a string that starts empty.
 */
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.Drawing;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Studio;
using Prisarix.Utils;
using IDbImageProvider = Prisarix.Data.IDbImageProvider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	[Prisarix.Data.DataType(Name = "ElBoardUtility",
		Text = ElsLocalizationDictionary.AdvanceBoardUtility,
		Category = ElsLocalizationDictionary.Switchgears)]
	public sealed class DbElBoardUtility : DbAcadDbData, IDbImageProvider, IDbUtilityUnitTypeProvider
	{
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// The reference is static, so each call replaces the value that every DbElBoardUtility
			// sees, not just this instance's.
			EmptyObjRef = emptyObject;
		}

		public static IDbObject EmptyObjRef { get; private set; }

		#region Properties

		/// <summary>
		/// Backing field for CurrentDeviceType; it is null until a value is set.
		/// </summary>
		private string _currentDeviceType;
		[PropertyOrder(100)]
		[DataFieldPrimitive(Text = (PlatformLocalizationDictionary.Type),
			 Category = (PlatformLocalizationDictionary.Identification),
			 TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
		[DataOldPrimitiveTableFieldName("PrevDeviceType", "CurrentDeviceType", "DeviceType")]
		public string CurrentDeviceType
		{
			get { return _currentDeviceType; }
			// Routed through SetCategoryChangedValue rather than a plain assignment because this
			// value is part of the Category string.
			set { SetCategoryChangedValue(ref _currentDeviceType, value); }
		}

		[PropertyOrder(703)]
		[DataFieldPrimitive(Text = (PlatformLocalizationDictionary.Height), Name = "Height",
			 Category = (PlatformLocalizationDictionary.SizesAndMass))]
		public double Height { get; set; }

		/// <summary>
		/// Mass starts as an empty string rather than null.
		/// </summary>
		[PropertyOrder(200)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Param)]
		public override string Mass
		{
			get;
			set;
		} = string.Empty;

		[PropertyOrder(704)]
		[DataFieldPrimitive(Text = (PlatformLocalizationDictionary.Width), Name = "Width",
			 Category = (PlatformLocalizationDictionary.SizesAndMass))]
		public double Width { get; set; }

		[PropertyOrder(706)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Name = "Depth",
			 Category = PlatformLocalizationDictionary.SizesAndMass)]
		public double Depth { get; set; }

		#endregion Properties

		#region IDbCategoryProvider Members

		public override string Category
		{
			get
			{
				string retVal = base.Category;
				if (!string.IsNullOrWhiteSpace(CurrentDeviceType))
				{
					// For example, device type "Lighting" with base category "Boards" gives
					// "Lighting\Boards". A null, empty or whitespace-only device type leaves the
					// base category as it is.
					retVal = string.Concat(CurrentDeviceType, "\\", retVal);
				}

				return retVal;
			}
		}

		#endregion IDbCategoryProvider Members

		#region IDbImageProvider Members

		public System.Enum Image => WireCommon.Db.Images.CabinetUnit;

		#endregion IDbImageProvider Members

		#region IDbUtilityUnitTypeProvider

		/// <summary>
		/// Returns the raw device type, so it can be null or blank here even though Category skips
		/// such values.
		/// </summary>
		public string UtilityUnitType => CurrentDeviceType;

		#endregion IDbUtilityUnitTypeProvider
	}
}
