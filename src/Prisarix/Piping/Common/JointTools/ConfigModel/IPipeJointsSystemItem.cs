/*
 * Tree node for one pipe system; from a joint's branches and object it returns the kind node under
 * which that joint is placed.
 */
using Prisarix.Acad.Objects;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface IPipeJointsSystemItem : IItemComposite
    {
        /// <summary>
        /// Вернуть вид трубопроводов
        /// </summary>
        IPipeJointKindItem GetKindItem(JointBranches jointBranches, IAutoOrientedObject jointObject);
    }
}
