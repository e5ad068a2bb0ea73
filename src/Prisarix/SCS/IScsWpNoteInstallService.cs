
using Prisarix.ObjectLib.SCS;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.SCS
{
    /// <summary>
    ///     Сервис работы с выносками РМ.
    /// </summary>
    public interface IScsWpNoteInstallService
    {
        /// <summary>
        ///     Установка выносок РМ. 
        /// </summary>
        void InstallWpNotes();
    }
}
