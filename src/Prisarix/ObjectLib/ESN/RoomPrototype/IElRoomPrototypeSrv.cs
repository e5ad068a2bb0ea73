/*
 * Component that shows the room prototype editor and returns a selected prototype record.
 */
using Prisarix.ModuleBase;

namespace Prisarix.ObjectLib.ESN.RoomPrototype
{
    public interface IElRoomPrototypeSrv : ICwComponent
    {
        void ShowPrototypeEditorForm();

        ElRoomPrototypeRecord SelectPrototype();
    }
}
