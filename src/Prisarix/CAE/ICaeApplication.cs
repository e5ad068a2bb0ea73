using Prisarix.Studio;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает текущий открытый проект в приложении.
    /// </summary>
    public interface ICaeApplication : IStudioProvider
    {
        /// <summary>
        /// Проект,над которым мы сейчас работаем.
        /// </summary>
        IProject CurProject
        {
            // CurProject is settable, so callers must expect the current project to be replaced
            // while the application is running.
            get;
            set;
        }
    }
}
