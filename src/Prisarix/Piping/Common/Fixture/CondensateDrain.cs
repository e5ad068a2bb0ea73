/*
 * Fixture kind registered through UgoType, with a Version constant equal to the attribute's
 * Version. It reuses the shared regulation-fixture base and supplies only its empty database
 * reference.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;


namespace Prisarix.Piping.Common.Fixture
{
    [UgoType(6051, Text = PipingDBLocalizationDictionary.Кран_конденсатоотводчика, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Кран_конденсатоотводчика)]
    public sealed class CondensateDrain : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public CondensateDrain(IAcadNet net) : base(net)
        {
        }

        #endregion
        protected override IDbObject EmptyDbRef()
        {
            // Written with the namespace path because, inside this class, the bare name
            // CondensateDrain means the class itself.
            return PipingDB.Valves.CondensateDrain.EmptyObjRef;
        }
    }
}
