/*
 * Branch set of a cross, exposing two angles in degrees.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface ICrossJointBranches : IJointBranches
    {
        double GetFirstAngleInDegrees();
        double GetSecondAngleInDegrees();
    }

    
}
