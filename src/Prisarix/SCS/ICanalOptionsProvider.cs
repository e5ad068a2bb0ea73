using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;

namespace Prisarix.SCS
{
    /// <summary>
    /// Canal choice and fire-proofing mode for trace routing.
    /// </summary>
    public interface ICanalOptionsProvider
    {
        /// <summary>
        /// Получить или установить выбранный канал
        /// </summary>
        DbCanalMountSystem SelectedCanal
        {
            // Settable so the UI can change the chosen canal mount system.
            get;
            set;
        }

        /// <summary>
        /// Получить режим работы с огнезащитой
        /// </summary>
        FireProofCableMode FireProofMode
        {
            // Read-only here; the mode is set somewhere else.
            get;
        }
    }
}
