using Prisarix.Studio.Solution;

namespace Prisarix.OPS.AddIn.Modul
{
    /// <summary>
    /// Создатель проекта OPS - Работ.
    /// </summary>
    public class OpsProjectCreator : IObjectCreator
    {
        /// <summary>
        /// Создание проекта ОПС-работ.
        /// </summary>
        public object Create()
        {
            // Each call returns a new, separate project object; nothing is shared between
            // projects.
            return new OpsProject();
        }
    }
}
