/*
 * A utility set for hatches: the constructor gives it a localized default name and GetUtilityTypes
 * limits its entries to two types. A tree show-control filter is bound to the set type.
 */
using System.Collections.Generic;

using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbWpHolder;

/// <summary>
/// База данных "Комплектация лючка"
/// </summary>
[ItemSerializable]
[DataType(Text = ObjectLibScsLocalizationDictionary.КомплектацииЛючков, Category = PlatformLocalizationDictionary.Other)]
public sealed class DbScsHatchUtilitySet : DbUtilitySet
{
    /// <summary>
    /// The name is resolved in the language active when the set is created.
    /// </summary>
    public DbScsHatchUtilitySet() => Name = ObjectLibScsLocalizationDictionary.КомплектацияЛючка.GetLocalizedString();

    /// <summary>
    /// A new list is built on each call, so a caller can change it without affecting later calls.
    /// </summary>
    public override List<System.Type> GetUtilityTypes() => new() { typeof(DbScsHatchUtilityUnit), typeof(DbCaeMaterialUtility) };
}

[ShowControlFilter]
public sealed class DbScsHatchUtilitySetShowTreeControlFilter : ShowTreeControlFilter
{
    public DbScsHatchUtilitySetShowTreeControlFilter() : base(typeof(DbScsHatchUtilitySet)) { }
}
