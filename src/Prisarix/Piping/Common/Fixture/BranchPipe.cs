/*
 * Branch pipe fixture registered through its UgoType attribute, with a Version constant equal to
 * the attribute's Version. It binds to the database through tube joints and takes the id of the
 * joint's branch pipe.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.WS.DbObjects;



namespace Prisarix.Piping.Common.Fixture
{
    [UgoType(6055, Text = PipingDBLocalizationDictionary.Патрубок, Version = 14)]
    [NoteTable(Text = PipingDBLocalizationDictionary.Патрубок)]
    public sealed class BranchPipe : TbRegulationFixtureBase, ITbObject
    {
        /// <summary>
        /// Версия объекта.
        /// </summary>
        public const int Version = 14;

        #region Constructors

        public BranchPipe(IAcadNet net) : base(net)
        {
        }

        #endregion

        protected override IDbObject EmptyDbRef()
        {
            return DbBranchPipe.EmptyObjRef;
        }

        protected override bool BindToDbInner(IDbObject dbObject)
        {
            // The as-cast and the null-conditional send two inputs to the -1 branch: anything that
            // is not a DbTubeJoint, and a joint without a branch pipe. Both paths report success.
            DbBranchPipe branchPipe = (dbObject as DbTubeJoint)?.BranchPipe;
            if (branchPipe == null)
            {
                DbId = -1;
                return true;
            }
            DbId = branchPipe.DbId;
            return true;
        }
    }
}
