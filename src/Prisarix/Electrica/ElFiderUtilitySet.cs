/*
 * Represents a DbElFiderUtilitySet record as an AcadUtilitySet and names it from a localized
 * string when it is constructed. GetUtilityTypes reports four db types: the material utility and
 * material utility set, plus the ElFider utility and ElFider utility set. GetDbUtilitySetType
 * reports DbElFiderUtilitySet as the set's own db type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica;

[DbMapType(typeof(DbElFiderUtilitySet))]
[UgoType(3084, Text = "ElFiderUtilitySet", Version = Version)]
public sealed class ElFiderUtilitySet : AcadUtilitySet
{
    public const int Version = 3;
    public ElFiderUtilitySet(IAcadNet net)
        : base(net)
    {
        // Name is set once here, so each instance keeps the string localized at construction time.
        Name = ElsLocalizationDictionary.ElFiderUtilitySet.GetLocalizedString();
    }

    public DbElFiderUtilitySet Db => DbRef as DbElFiderUtilitySet;

    protected override IDbObject EmptyDbRef()
    {
        return DbElFiderUtilitySet.EmptyObjRef;
    }

    public override List<Type> GetUtilityTypes()
    {
        // A new list is built on every call, so a caller can change it without affecting later
        // calls.
        return new List<Type>
        {
            typeof(DbCaeMaterialUtility),
            typeof(DbElFiderUtilities),
            typeof(DbCaeMaterialUtilitySet),
            typeof(DbElFiderUtilitySet)
        };
    }

    public override Type GetDbUtilitySetType()
    {
        return typeof(DbElFiderUtilitySet);
    }
}
