using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина представляющая соединение
    /// </summary>
    public interface IPipeJointFixtureBaseItem : IPipeJointBaseItemT<DbFixtureJoint>
    {
        
        /// <summary>
        /// Тип ответвления
        /// </summary>
        PipeFixtureType JointType { get; }

        /// <summary>
        /// Fixture record of the item.
        /// </summary>
        DbFixture ItemDbFixture { get; }
    }

    
}
