/*
 * Binds a patch cord drawing object to its DbScsPatchCord database record and lists it in the
 * cords specification table. Db exposes the bound record, and EmptyDbRef supplies DbScsPatchCord's
 * empty object reference when no record is bound.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbCord;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary;

namespace Prisarix.SCS
{
    [DbMapType(typeof(DbScsPatchCord))]
    [Serializable]
    [UgoType(2112, Text = labelPatchCord, Version = Version,IsVisibleInUgoEditor =false)]
    [SpecTable(Text = labelPatchCord, Category = WireCommonLocalizationDictionary.categoryCords)]
    public sealed class ScsPatchCord : AcadDbData
    {
        public const int Version = 3;

        #region Properties
        [SpecField(Text = PlatformLocalizationDictionary.labelName)]
        public DbScsPatchCord Db
        {
            get
            {
                // The 'as' cast yields null if DbRef is not a DbScsPatchCord.
                return DbRef as DbScsPatchCord;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Supplies DbScsPatchCord.EmptyObjRef for the base class to use as the unbound reference.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbScsPatchCord.EmptyObjRef;
        }
        #endregion

        #region Constructor

        public ScsPatchCord(IAcadNet net) : base(net)
        {
        }

        #endregion
    }
}
