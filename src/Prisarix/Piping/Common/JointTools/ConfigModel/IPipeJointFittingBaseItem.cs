using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина представляющая соединение
    /// </summary>
    public interface IPipeJointFittingBaseItem : IPipeJointBaseItemT<DbTubeJoint>
    {
        /// <summary>
        /// Ветви фитинга
        /// </summary>
        JointFittingBranches FittingBranches { get; }
    }

    
}
