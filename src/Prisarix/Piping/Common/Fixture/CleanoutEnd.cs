/*
 * TbRegulationFixtureBase subclass registered through UgoType. Its Version constant repeats the
 * attribute's Version, and its empty database reference comes from DbCleanoutEnd.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.WS.DbObjects;


namespace Prisarix.Piping.Common.Fixture
{
    [UgoType(6050, Text = PipingDBLocalizationDictionary.Крышка_коллектора, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Крышка_коллектора)]
    public sealed class CleanoutEnd : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public CleanoutEnd(IAcadNet net) : base(net)
        {
        }

        #endregion
        protected override IDbObject EmptyDbRef()
        {
            // Differs from Cleanout only in this empty reference and in the attribute data.
            return DbCleanoutEnd.EmptyObjRef;
        }
    }
}
