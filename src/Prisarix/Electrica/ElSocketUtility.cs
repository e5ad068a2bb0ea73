/*
 * Maps a drawn socket utility object to its catalog record of type DbElSocketUtility and exposes
 * that record as a specification field. The Db property narrows the generic DbRef to the socket
 * utility type. EmptyDbRef gives the base class a type-specific empty reference.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// УГО утилиты для розеток
    /// </summary>
#pragma warning disable 089
    [DbMapType(typeof(DbElSocketUtility))]
    [SpecTable(Text = ElsLocalizationDictionary.ElSocketUtilityText, Category = WireCommonLocalizationDictionary.WireCommonText)]
    [SpecTableSb(Text = ElsLocalizationDictionary.ElSocketUtilityText, Category = WireCommonLocalizationDictionary.WireCommonText)]
    [UgoType(3089, Text = ElsLocalizationDictionary.ElSocketUtilityText, Version = 3)]
#pragma warning restore 089
    public sealed class ElSocketUtility : AcadDbData
    {
        public const int Version = 3;

        public ElSocketUtility(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Доступ к полному описанию объекта в каталоге.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DbRef)]
        public DbElSocketUtility Db
        {
            // Returns null when DbRef holds a record of another type, because the as cast does not
            // throw.
            get => DbRef as DbElSocketUtility;
        }

        /// <summary>
        /// Hands back the shared DbElSocketUtility.EmptyObjRef instead of creating a new instance.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbElSocketUtility.EmptyObjRef;
        }
    }
}
