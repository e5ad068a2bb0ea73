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
    /// Gate fixture registered through UgoType with a matching Version constant. Like its sibling
    /// fixtures, it overrides only the empty database reference.
    /// </summary>
    [UgoType(6040, Text = PipingDBLocalizationDictionary.Задвижка, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Задвижка)]
    public sealed class Gate : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public Gate(IAcadNet net) : base(net)
        {
        }

        #endregion
        protected override IDbObject EmptyDbRef()
        {
            // The empty reference comes from DbBolt, not from a type named after Gate, so this
            // fixture's database type is DbBolt's.
            return DbBolt.EmptyObjRef;
        }
    }
}
