namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина соединения: the joint configuration item of a cross whose branches lie in two planes.
    /// </summary>
    public interface IPipeJointBiplanarCrossItem : IPipeJointFittingBaseItem
    {
    }
}
