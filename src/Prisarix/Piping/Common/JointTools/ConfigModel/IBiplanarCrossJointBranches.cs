/*
 * Branch set of a biplanar cross, exposing its three angles in degrees.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface IBiplanarCrossJointBranches : IJointBranches
    {
        double GetFirstAngleInDegrees();
        double GetSecondAngleInDegrees();
        double GetThirdAngleInDegrees();
    }
}
