namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    /// Cоздать модель трубопроводов
    /// </summary>
    public interface IJointModelBuilder
    {
        /// <summary>
        /// Returns a new joint model.
        /// </summary>
        IJointModel BuildModel();
    }
}
