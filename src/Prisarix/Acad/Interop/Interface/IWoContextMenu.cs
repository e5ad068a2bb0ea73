/*
 * Wraps a native context menu, exposing its menu handle as a uint, appending items by index or
 * popups by handle, with an explicit Dtor.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoContextMenu
    {
        void Dtor();

        uint GetHmenu();
        ErrCode AppendMenuItem(int index, [MarshalAsPrisarixString] [Ref] string label);
        ErrCode AppendPopupMenuItem([MarshalAsPrisarixString] [Ref] string label, uint hmenu);
    }
}
