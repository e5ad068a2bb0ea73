/*
 * Defines a service column mounting set and the item type that goes into it. The set takes its
 * display name from localization when constructed, reports which database item types it accepts,
 * and names its database set type. Each unit reaches its database record through DbRef and
 * supplies an empty reference of its own database type.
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

/// <summary>
/// Service column mounting set: service column units plus common material items; 2072 and Version
/// go with the serialized type.
/// </summary>
[UgoType(
    2072,
    Version = Version,
    Text = "ScsServiceColumnUtilitySet")]
public sealed class ScsServiceColumnUtilitySet : AcadUtilitySet
{
    public const int Version = 3;

    public ScsServiceColumnUtilitySet(IAcadNet net) : base(net)
    {
        // The name is read from localization when the set is constructed, so it follows the
        // language active at that moment.
        Name = ObjectLibScsLocalizationDictionary.UtlServiceColumnMount.GetLocalizedString();                
    }

    public override List<Type> GetUtilityTypes()
    {
        // A new list is built on each call, so a caller that edits it does not change what later
        // calls return.
        return new List<Type>
        {
            typeof(DbScsServiceColumnUtilityUnit),
            typeof(DbCaeMaterialUtility)
        };
    }

    public override Type GetDbUtilitySetType()
    {
        return typeof (DbScsServiceColumnUtilitySet);
    }
}

/// <summary>
/// One service column mounting item, shown in the cable catalog group of the bill of materials.
/// </summary>
[UgoType(
    2071,
    Version = Version, 
    Text = ObjectLibScsLocalizationDictionary.UtlServiceColumnMountGroup)]
[DbMapType(typeof(DbScsServiceColumnUtilityUnit))]
[SpecTable(
    Text = ObjectLibScsLocalizationDictionary.UtlServiceColumnMountGroup, 
    Category = WireCommonLocalizationDictionary.UtilityCableCatalog)]
public sealed class ScsServiceColumnUtilityUnit : AcadDbData
{
    public const int Version = 3;

    public ScsServiceColumnUtilityUnit(IAcadNet net) : base(net)
    {

    }

    [SpecField(Text = PlatformLocalizationDictionary.GdDbName)]
    public DbScsServiceColumnUtilityUnit? Db => DbRef as DbScsServiceColumnUtilityUnit;
    
    protected override IDbObject EmptyDbRef()
    {
        // Returns the empty reference of DbScsServiceColumnUtilityUnit, so the empty reference has
        // the same type as a real record.
        return DbScsServiceColumnUtilityUnit.EmptyObjRef;
    }
}
