using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Регистратор сервиса обработки событий приложения AutoCAD.
/// </summary>
[Component(AutoActivate = true)]
public sealed class AcadAppEventerServiceRegister
{
    /// <summary>
    /// Структура для методов приложения AutoCAD.
    /// </summary>
    /// <remarks>
    /// Функции для захвата адресов методов.
    /// </remarks>
    private struct AcadAppEventerMethods
    {
        /// <summary>
        /// The struct is passed by value to native code, so field order must match the native
        /// layout exactly; reordering these fields swaps which callback the engine invokes.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal BeginQuitDelegate? BeginQuitFuncPtr;
        
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal BeforBeginQuitDelegate? BeforBeginQuitFuncPtr;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal LastDocToBeClosedDelegate? LastDocToBeClosedFuncPtr;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal FirstDocToBeOpenedDelegate? FirstDocToBeOpenedFuncPtr;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal DocToBeDestroyedDelegate? DocToBeDestroyedFuncPtr;
    }

    /// <summary>
    /// Метод перед выходом из AutoCad.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private delegate bool BeforBeginQuitDelegate();

    /// <summary>
    /// Метод перед выходом из AutoCad.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BeginQuitDelegate();

    /// <summary>
    /// Метод вызывается при закрытии документа.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void DocToBeDestroyedDelegate(nint document, nint database);
    
    /// <summary>
    /// Метод вызывается при откытии первого документа.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void FirstDocToBeOpenedDelegate();
    
    /// <summary>
    /// Метод, вызываемый при закрытии последнего документа.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void LastDocToBeClosedDelegate();
    
    /// <summary>
    /// The struct is marshalled with each delegate turned into a function pointer; the native side
    /// keeps only the pointers, not the delegates.
    /// </summary>
    [DllImport("CwDocService.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void IAcadAppEventer_setMethods(AcadAppEventerMethods methods);
    
    /// <summary>
    /// The delegates stored here are what keep the native callbacks alive; the field must live as
    /// long as the native side may call them, or the garbage collector can free them and the
    /// callback will crash.
    /// </summary>
    private readonly AcadAppEventerMethods _acadAppEventerMethods;
    
    public AcadAppEventerServiceRegister(IAcadAppEventService acadAppEventService)
    {
        Guard.ThrowIf.Argument.IsNull(acadAppEventService);
        
        _acadAppEventerMethods = new AcadAppEventerMethods
        {
            BeginQuitFuncPtr = acadAppEventService.OnBeginQuit,
            BeforBeginQuitFuncPtr = acadAppEventService.OnBeforeBeginQuit,
            LastDocToBeClosedFuncPtr = acadAppEventService.OnLastDocToBeClosed,
            FirstDocToBeOpenedFuncPtr = acadAppEventService.OnFirstDocToBeOpened,
            DocToBeDestroyedFuncPtr = acadAppEventService.OnDocToBeDestroyed
        };
        // Registration happens in the constructor, so the component is auto-activated to ensure
        // the callbacks are set before the engine raises any event.
        IAcadAppEventer_setMethods(_acadAppEventerMethods);
    }
}
