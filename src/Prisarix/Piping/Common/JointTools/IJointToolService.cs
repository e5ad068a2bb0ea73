namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    /// Обработка трубопроводов к свойствам
    /// </summary>
    public interface IJointToolService
    {
        /// <summary>
        /// silentMode defaults to true.
        /// </summary>
        void ProcessModel(IJointModel jointModel, bool silentMode = true);
    }
}
