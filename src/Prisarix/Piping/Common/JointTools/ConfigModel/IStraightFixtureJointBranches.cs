namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// The branches of a joint a straight fixture can take: an open end (one branch) or two branches of one
    /// line. Two such joints are compared by their pipes, in either order.
    /// </summary>
    public interface IStraightFixtureJointBranches : IJointBranches
    {
    }
}
