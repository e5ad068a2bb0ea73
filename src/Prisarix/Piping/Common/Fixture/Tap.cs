using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Tap fixture registered through UgoType with a matching Version constant. It supplies DbTap's
    /// empty reference, written with its namespace path, and otherwise relies entirely on
    /// TbRegulationFixtureBase.
    /// </summary>
    [UgoType(6039, Text = PipingDBLocalizationDictionary.Кран, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Кран)]
    public sealed class Tap : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public Tap(IAcadNet net) : base(net)
        {
        }

        #endregion
        protected override IDbObject EmptyDbRef()
        {
            return PipingDB.Valves.DbTap.EmptyObjRef;
        }
    }
}
