namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина соединения: the joint configuration item of a tee.
    /// </summary>
    public interface IPipeJointTeeItem : IPipeJointFittingBaseItem
    {
    }
}
