/*
 * Defines a utility set data type for switchgear. Its constructor gives each new set a localized
 * default name, and GetUtilityTypes reports the two utility types that belong to it: the material
 * utility and DbElBoardUtility. SetEmptyObject keeps a static reference that is shared across all
 * instances.
 */
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Комплектация для РУ
	/// </summary>
	[ItemSerializable]
	[DataType(
		Text = ElsLocalizationDictionary.КомплектацииРУ,
		Category = ElsLocalizationDictionary.Комплектации
	)]
	public sealed class DbElBoardUtilitySet : Prisarix.CAE.Db.DbMaterialSet.DbUtilitySet
	{
		public DbElBoardUtilitySet()
		{
			// Every new set starts with this localized name until the name is changed.
			Name = ElsLocalizationDictionary.КомплектацияРУ.GetLocalizedString<ElsLocalizationDictionary>();
		}

		#region Overrides of DbObject

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			EmptyObjRef = emptyObject;
		}

		public static IDbObject EmptyObjRef { get; private set; }

		#endregion Overrides of DbObject

		#region Overrides of DbUtilitySet

		/// <summary>
		/// A new list is built on each call, so a caller that changes it does not affect later
		/// calls.
		/// </summary>
		public override List<System.Type> GetUtilityTypes() =>
			new List<System.Type>() { typeof(DbCaeMaterialUtility), typeof(DbElBoardUtility) };

		#endregion Overrides of DbUtilitySet
	}
}
