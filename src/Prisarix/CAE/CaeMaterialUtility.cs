using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.CAE
{
    /// <summary>
    /// A set of materials attached to a drawing object (a device, a cable riser): its items are materials
    /// of the database, and it is stored as a <see cref="DbCaeMaterialUtilitySet"/>.
    /// </summary>
    [UgoType(131, Version = Version, Text = "CaeMaterialUtilitySet", IsVisibleInUgoEditor = false)]
    [DbMapType(typeof(DbCaeMaterialUtilitySet))]
    public sealed class CaeMaterialUtilitySet : AcadUtilitySet
    {
        public new const int Version = 3;

        public CaeMaterialUtilitySet(IAcadNet net) : base(net)
        {
            // The default name is localized when the set is created.
            Name = CaeDbLocalizationDictionary.Term_CaeMaterialUtilitySet.GetLocalizedString();
        }

        /// <summary>
        /// Only materials may be added to the set.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            return new List<Type>
            {
                typeof(DbCaeMaterialUtility)
            };
        }

        public override Type GetDbUtilitySetType()
        {
            return typeof(DbCaeMaterialUtilitySet);
        }
    }

    /// <summary>
    /// One material of the bill of materials, chosen by its database id; the count is in the material's
    /// sale unit (e.g. metres of a post's length).
    /// </summary>
    [UgoType(132, Version = Version, Text = CaeDbLocalizationDictionary.Term_Material, IsVisibleInUgoEditor = false)]
    [DbMapType(typeof(DbCaeMaterialUtility))]
    [SpecTable(Text = CaeDbLocalizationDictionary.Term_Material, Category = CaeDbLocalizationDictionary.Term_Category_Material)]
    public sealed class CaeMaterialUtility : AcadDbData
    {
        public new const int Version = 3;

        public CaeMaterialUtility(IAcadNet net) : base(net)
        {
        }

        [SpecField(Text = PlatformLocalizationDictionary.GdDbName)]
        public new DbCaeMaterialUtility Db => DbRef as DbCaeMaterialUtility;

        protected override IDbObject EmptyDbRef()
        {
            return DbCaeMaterialUtility.EmptyObjRef;
        }
    }
}
