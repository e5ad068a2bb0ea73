namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина соединения: the joint configuration item of an angle (elbow).
    /// </summary>
    public interface IPipeJointAngleItem : IPipeJointFittingBaseItem
    {
    }
}
