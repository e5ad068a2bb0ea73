/*
 * Narrows a joint item to a database joint type T. Its typed, settable DbJoint hides the base one,
 * and IsMatch tests a candidate joint.
 */
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface IPipeJointBaseItemT<T> : IPipeJointBaseItem where T : DbTubeBaseJoint
    {
        T DbJoint { get; set; }
        bool IsMatch(T dbTubeJoint);

        /// <summary>
        /// Необходимо принудительное создание фитинга
        /// </summary>
        bool IsForcedCreationDbJoint { get; }
    }

    
}
