/*
 * Card type for panel kits in the SCS application. Its items can only be panel accessory units and
 * material utilities. A tree control filter registered by attribute is bound to this set type.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
	/// <summary>
	/// Комплектация панелей.
	/// </summary>
	[ItemSerializable]
	[DataType(Text = WireCommonLocalizationDictionary.КомплектацииПанелей,
		Category = PlatformLocalizationDictionary.Карточки,
		Application = new[] { ApplicationTypeEnum.SCS })]
	public sealed class DbScsPanelUtilitySet : DbUtilitySet
	{
		public DbScsPanelUtilitySet()
		{
			// The default name is localised once, when the set is created.
			Name = WireCommonLocalizationDictionary.КомплектацияПанели.GetLocalizedString();
		}

		public override List<Type> GetUtilityTypes()
		{
			// A new list is built on each call. Only these two types are allowed as items of the
			// set.
			return new List<Type>
				{
					typeof(DbScsPanelUtilityUnit),
					typeof(DbCaeMaterialUtility)
				};
		}
	}

	[ShowControlFilter]
	public sealed class DbScsPanelUtilitySetShowTreeControlFilter : ShowTreeControlFilter
	{
		/// <summary>
		/// The filter's only setting is the set type passed to the base.
		/// </summary>
		public DbScsPanelUtilitySetShowTreeControlFilter()
			: base(typeof(DbScsPanelUtilitySet))
		{
		}
	}
}
