/*
 * Fixture kind registered through UgoType, with a Version constant that stays equal to the
 * attribute's Version. It adds nothing to TbRegulationFixtureBase beyond its empty database
 * reference.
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
    [UgoType(6058, Text = PipingDBLocalizationDictionary.Арматура_пожаротушения, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Арматура_пожаротушения)]
    public sealed class FireControllerFixture : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public FireControllerFixture(IAcadNet net) : base(net)
        {
        }

        #endregion

        protected override IDbObject EmptyDbRef()
        {
            // Ties this fixture to DbFireControllerFixture through its empty reference.
            return DbFireControllerFixture.EmptyObjRef;
        }
    }
}
