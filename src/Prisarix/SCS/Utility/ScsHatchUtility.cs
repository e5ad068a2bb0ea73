/*
 * Defines the hatch-mount utility set and its single utility unit. The set reports which catalog
 * utility types it contains and which catalog set type backs it. The unit is a catalog-backed
 * object whose record is a DbScsHatchUtilityUnit, listed in the cable catalog specification table.
 */
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.CAE.Objects.Sets;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Db.DbWpHolder;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.Db.DbMaterialSets;

namespace Prisarix.SCS.Utility;

[UgoType(
    2069, 
    Version = Version,
    Text = "ScsHatchUtilitySet")]
public sealed class ScsHatchUtilitySet : AcadUtilitySet
{
    public const int Version = 3;

    public ScsHatchUtilitySet(IAcadNet net) : base(net)
    {
        // The display name is taken from the localized hatch-mount term when the set is
        // constructed.
        Name = ObjectLibScsLocalizationDictionary.UtlHatchMount.GetLocalizedString();                
    }

    /// <summary>
    /// Returns a new list each call: the hatch utility unit type and the generic material utility
    /// type.
    /// </summary>
    public override List<Type> GetUtilityTypes()
    {
        return new List<Type>
        {
            typeof(DbScsHatchUtilityUnit),
            typeof(DbCaeMaterialUtility)
                
        };
    }

    /// <summary>
    /// Names the catalog type that stores this set.
    /// </summary>
    public override Type GetDbUtilitySetType()
    {
        return typeof (DbScsHatchUtilitySet);
    }
}

[UgoType(
    2070,
    Version = Version, Text = ObjectLibScsLocalizationDictionary.UtlHatchMountGroup)]
[DbMapType(typeof(DbScsHatchUtilityUnit))]
[SpecTable(
    Text = ObjectLibScsLocalizationDictionary.UtlHatchMountGroup, 
    Category = WireCommonLocalizationDictionary.UtilityCableCatalog)]
public sealed class ScsHatchUtilityUnit : AcadDbData
{
    /// <summary>
    /// Passed to the UgoType attribute as the stored version of the unit.
    /// </summary>
    public const int Version = 3;

    public ScsHatchUtilityUnit(IAcadNet net) : base(net)
    {

    }

    [SpecField(Text = PlatformLocalizationDictionary.GdDbName)]
    public DbScsHatchUtilityUnit? Db => DbRef as DbScsHatchUtilityUnit;

    /// <summary>
    /// The empty hatch unit record is used when no catalog record is set.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {
        return DbScsHatchUtilityUnit.EmptyObjRef;
    }
}
