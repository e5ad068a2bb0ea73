/*
 * Matches joints for a whole model or for one joint item, returning nothing in either case.
 */
using Prisarix.Piping.Common.JointTools.ConfigModel;

namespace Prisarix.Piping.Common.JointTools
{
    public interface IJointModelMatchService
    {
        void MatchJoints(IJointModel jointModel);

        void MatchOrCreateJoint(IPipeJointBaseItem jointItem);
    }

}
