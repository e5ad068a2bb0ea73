using Prisarix.Acad;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    /// Cбор данных для построения модели трубопроводов
    /// </summary>
    public interface IJointModelPreBuilder
    {
        /// <summary>
        /// Collects the data from one net ahead of the build.
        /// </summary>
        void ProcessNet(IAcadNet net);
    }

}
