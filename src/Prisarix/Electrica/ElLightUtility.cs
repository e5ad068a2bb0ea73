/*
 * Maps a light utility record into the drawing and groups such utilities into a utility set.
 * ElLightUtility exposes its database reference typed as DbElLightUtility and falls back to that
 * type's empty object. ElLightUtilitySet names itself from a localized string and tells its base
 * which database types it may hold and which database set type backs it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// ElLightUtility
    /// </summary>
    [DbMapType(typeof(DbElLightUtility))]
    [SpecTable(Text = ElsLocalizationDictionary.DbName112, Category = ElsLocalizationDictionary.Documentations)]
    [SpecTableSb(Text = ElsLocalizationDictionary.DbName112, Category = ElsLocalizationDictionary.Documentations)]
    [UgoType((int)ElDevices.LightUtility, Text = ElsLocalizationDictionary.DbName112, Version = Version)]
    public sealed class ElLightUtility : AcadDbData
    {
        public const int Version = 3;
        /// <summary>
        /// Narrow typed database references of db-kit project
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DbName)]
        public DbElLightUtility Db
        {
            // The as cast yields null when DbRef is not a DbElLightUtility, so callers must be
            // ready for null.
            get { return DbRef as DbElLightUtility; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbElLightUtility.EmptyObjRef;
        }
        public ElLightUtility(IAcadNet net)
            : base(net)
        {
        }
    }

    [UgoType((int)ElDevices.LightUtilitySet, Text = "ElLightUtilitySet", Version = Version)]
    public sealed class ElLightUtilitySet : AcadUtilitySet
    {
        public new const int Version = 3;

        public ElLightUtilitySet(IAcadNet net) : base(net)
        {
            Name = ElsLocalizationDictionary.ElLightUtilitySet.GetLocalizedString();
        }

        public override List<Type> GetUtilityTypes()
        {
            // A fresh list is built on each call, naming the three record types the set accepts;
            // callers may change it without affecting the set.
            return new List<Type>()
            {
                typeof(DbCaeMaterialUtility),
                typeof(DbElLightUtility),
                typeof(DbCaeMaterialUtilitySet)
            };
        }

        public override Type GetDbUtilitySetType()
        {
            return typeof(DbElLightUtilitySet);
        }
    }
}
