/*
 * Native factory whose CreateMenu returns an IWoContextMenu and whose DeleteMenu takes such a menu
 * back.
 */
using Prisarix.Acad.Interop.Interface;
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>Фабрика контекстных меню</summary>
    [NativeComponent]
    public interface IWoContextMenuFactory {
        IWoContextMenu CreateMenu();
        void DeleteMenu(IWoContextMenu menu);
    }
}
