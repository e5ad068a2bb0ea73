using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.WS.DbObjects;


namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Fixture kind registered through UgoType. Its Version constant repeats the attribute's
    /// Version, and its empty constructor only forwards the net to TbRegulationFixtureBase.
    /// </summary>
    [UgoType(6042, Text = PipingDBLocalizationDictionary.Висячий_регулятор, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Висячий_регулятор)]
    public sealed class HeadRegulator : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public HeadRegulator(IAcadNet net) : base(net)
        {

        }

        #endregion
        protected override IDbObject EmptyDbRef()
        {
            // Ties this fixture to DbHeadRegulator through its empty reference.
            return DbHeadRegulator.EmptyObjRef;
        }
    }
}
