/*
 * A utility set for service columns: the constructor gives it a localized default name and
 * GetUtilityTypes limits its entries to two types. A tree show-control filter is bound to the set
 * type.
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
/// База данных "Комплектация сервисной колонны"
/// </summary>
[ItemSerializable]
[DataType(Text = ObjectLibScsLocalizationDictionary.КомплектацииКолонн, Category = PlatformLocalizationDictionary.Other)]
public sealed class DbScsServiceColumnUtilitySet : DbUtilitySet
{
    /// <summary>
    /// The name is resolved in the language active when the set is created.
    /// </summary>
    public DbScsServiceColumnUtilitySet() => Name = ObjectLibScsLocalizationDictionary.КомплектацияКолонны.GetLocalizedString();

    /// <summary>
    /// A new list is built on each call, so changing it does not affect later calls.
    /// </summary>
    public override List<System.Type> GetUtilityTypes() => new() { typeof(DbScsServiceColumnUtilityUnit), typeof(DbCaeMaterialUtility) };
}

[ShowControlFilter]
public sealed class DbScsServiceColumnUtilitySetShowTreeControlFilter : ShowTreeControlFilter
{
    public DbScsServiceColumnUtilitySetShowTreeControlFilter() : base(typeof(DbScsServiceColumnUtilitySet)) { }
}
