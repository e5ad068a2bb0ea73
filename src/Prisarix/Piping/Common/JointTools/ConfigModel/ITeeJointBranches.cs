/*
 * Branch set of a tee, exposing its one angle in degrees.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface ITeeJointBranches : IJointBranches
    {
        double GetAngleInDegrees();
    }

    
}
