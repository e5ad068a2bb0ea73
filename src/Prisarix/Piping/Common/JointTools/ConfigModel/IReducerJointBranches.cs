namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// The branches of a joint of one line, closed or changing size: a reducer, a gag or a branch pipe.
    /// </summary>
    public interface IReducerJointBranches : IJointBranches
    {
    }
}
