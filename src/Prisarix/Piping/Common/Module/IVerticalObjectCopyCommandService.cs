using Prisarix.Acad;
using Prisarix.ModuleBase;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Представляет команду копирования свойств.
    /// </summary>
    public interface IVerticalObjectCopyCommandService
    {
        /// <summary>
        /// By default owner data is copied as well; pass false to leave it out.
        /// </summary>
        void CopyDataCommand(GlobalId id, bool copyOwnerData = true);
    }
}
