namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина соединения: the joint configuration item of a plane cross.
    /// </summary>
    public interface IPipeJointCrossItem : IPipeJointFittingBaseItem
    {
    }
}
