using Prisarix.Acad;

namespace Prisarix.ObjectLib.SCS.Ports
{
    /// <summary>
    /// Серивис автоматической нумерации кабелей в оболочках SCS.
    /// </summary>
    public interface IScsShellsCablesAutoNumberingService
    {
        /// <summary>
        /// Запуск нумерации кабелей в оболочках.
        /// </summary>
        /// <param name="acadNet">Сеть AcadNet, в котором находяться оболочки, к которым будет применена нумерация кабелей.</param>
        void NumberCables(IAcadNet acadNet);
    }
}
