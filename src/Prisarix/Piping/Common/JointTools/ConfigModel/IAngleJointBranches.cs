/*
 * Adds a single angle in degrees to a set of joint branches.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface IAngleJointBranches : IJointBranches
    {
        double GetAngleInDegrees();
    }

}
