/*
 * Sump fixture registered through UgoType, with a Version constant equal to the attribute's
 * Version. Unlike its siblings, its text comes from DataBaseLocalizationDictionary rather than
 * PipingDBLocalizationDictionary.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Fixture
{
    [UgoType(6041, Text = DataBaseLocalizationDictionary.Самотечный_гидравлический_затвор, Version = 14)]
    [NoteTable(Text = DataBaseLocalizationDictionary.Самотечный_гидравлический_затвор)]
    public sealed class Sump : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public Sump(IAcadNet net) : base(net)
        {
        }

        #endregion
        protected override IDbObject EmptyDbRef()
        {
            // SumpFilter checks for this class to hide filtered properties on sump fixtures.
            return DbSump.EmptyObjRef;
        }
    }
}
