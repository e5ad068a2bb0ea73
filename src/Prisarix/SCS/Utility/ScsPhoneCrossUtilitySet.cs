/*
 * Defines the phone-cross mount utility set, which is named from the localized phone-cross term.
 */
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Objects.Sets;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Db.DbPhone;

namespace Prisarix.SCS.Utility;

[UgoType(2077, Version = Version, Text = nameof(ScsPhoneCrossUtilitySet))]
public sealed class ScsPhoneCrossUtilitySet : AcadUtilitySet
{
    public const int Version = 3;

    public ScsPhoneCrossUtilitySet(IAcadNet net) : base(net)
    {
        Name = ObjectLibScsLocalizationDictionary.UtlPhoneCrossMount.GetLocalizedString();                
    }

    /// <summary>
    /// Returns a new list each call, holding the phone-cross utility unit type and the generic
    /// material utility type.
    /// </summary>
    public override List<Type> GetUtilityTypes()
    {
        return new List<Type>
               {
                   typeof(DbScsPhoneCrossUtilityUnit),
                   typeof(DbCaeMaterialUtility),
               };
    }

    /// <summary>
    /// Names the catalog type that stores this set.
    /// </summary>
    public override Type GetDbUtilitySetType()
    {
        return typeof (DbScsPhoneCrossUtilitySet);
    }
}
