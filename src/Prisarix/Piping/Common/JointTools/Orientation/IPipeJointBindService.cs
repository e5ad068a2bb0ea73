/*
 * Links a joint item's elements to the database and returns an integer.
 */
using Prisarix.Piping.Common.JointTools.ConfigModel;

namespace Prisarix.Piping.Common.JointTools.Orientation
{
    public interface IPipeJointBindService
    {
        int LinkElementsToDb(IPipeJointBaseItem jointItem);
    }
}
