namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина соединения: the joint configuration item of a gag (plug) closing a pipe end.
    /// </summary>
    public interface IPipeJointGagItem : IPipeJointFittingBaseItem
    {
    }
}
