/*
 * Fills a fixture joint from its configuration item by copying each configured branch's pipe onto
 * the joint's branch at the same index. Only configurations with one or two branches are handled;
 * any other count throws.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using CAE.Db.DatabaseProxyComponent;
    using Prisarix.PipingDB.Fittings;
    using Prisarix.PipingDB.Fittings.Joints;
    using System;
    using JointTools.ConfigModel;
    using Utils;

    [Component]
    public sealed class FixtureMatchService : JointFixtureMatchService<PipeJointFixtureItem>, IJointElementMatchService
    {
        public FixtureMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        /// <summary>
        ///     Метод установки данных в созданный сантехнический стандартный элемент.
        /// </summary>
        /// <param name="newJoint">Стандартный сантехнический элемент.</param>
        /// <param name="jointItem">Данные по сантехническому стандартному элементу из конфигурации.</param>
        protected override void SetDataToNewJoint(DbFixtureJoint newJoint, PipeJointFixtureItem jointItem)
        {
            // Pipes are paired by index, so joint branch 0 gets the pipe of configured branch 0
            // and joint branch 1 gets the pipe of configured branch 1.
            var branchesList = newJoint.Branches.GetChildren<DbPipeBranch>();

            // The switch uses the configured branch count, not branchesList.Count. The joint must
            // have at least that many branches, or the indexing throws.
            switch (jointItem.JointBranches.Branches.Count)
            {
                case 1:
                    {
                        branchesList[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;
                    }
                    break;
                case 2:
                    {
                        branchesList[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;

                        branchesList[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;
                    }
                    break;
                default:
                    // Any configured count other than 1 or 2, including 0, is rejected here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
