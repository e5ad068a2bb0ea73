using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Регистратор сервиса для работы с объектами работ.
/// </summary>
[Component(AutoActivate = true)]
public sealed class AcadWoUpServiceRegister
{
    /// <summary>
    /// Структура для методов сервиса работы с объектами работ.
    /// </summary>
    /// <remarks>
    /// Функции для захвата адресов методов.
    /// </remarks>
    private struct WoUpServiceMethods
    {
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal SelectUgoViewDelegate? SelectUgoViewFuncPtr;
    }
    
    /// <summary>
    /// Метод вызывается для обработки выбора УГО объекта.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.LPWStr)]
    private delegate string SelectUgoViewDelegate();

    /// <summary>
    /// The struct is passed by value, and its single field must match the native layout.
    /// </summary>
    [DllImport("CwWoEngine.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void IWoUpService_setMethods(WoUpServiceMethods ptr);

    /// <summary>
    /// Holding the struct in this field keeps the delegate alive while native code may still call
    /// it; losing it lets the collector free the callback.
    /// </summary>
    private readonly WoUpServiceMethods _woUpServiceMethods;
    
    public AcadWoUpServiceRegister(IAcadWoUpService acadWoUpService)
    {
        Guard.ThrowIf.Argument.IsNull(acadWoUpService);
        
        _woUpServiceMethods = new WoUpServiceMethods
        {
            SelectUgoViewFuncPtr = acadWoUpService.SelectUgoView
        };
        IWoUpService_setMethods(_woUpServiceMethods);
    }
}
