/*
 * Fixture kind registered through UgoType, with a Version constant kept equal to the attribute's
 * Version. Its only behaviour of its own is naming its empty database reference.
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
    [UgoType(6049, Text = PipingDBLocalizationDictionary.Крышка_ревизии, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Крышка_ревизии)]
    public sealed class Cleanout : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public Cleanout(IAcadNet net) : base(net)
        {
        }

        #endregion

        protected override IDbObject EmptyDbRef()
        {
            // Ties this fixture to DbCleanout through its empty reference.
            return DbCleanout.EmptyObjRef;
        }
    }
}
