namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина соединения: the joint configuration item of a reducer (or a branch pipe, which joins pipes of two sizes alike).
    /// </summary>
    public interface IPipeJointReducerItem : IPipeJointFittingBaseItem
    {
    }
}
