/*
 * At startup (AutoActivate) this class gives CwWoEngine.dll two callbacks, so native code can ask
 * the managed manager for legacy paper data. The constructor packs both delegates into a
 * sequential struct and registers it once. When native code calls the data callback with a pointer
 * to its own structure, the managed values are read and written back through WoPaperData_Set.
 */
using System;
using System.Runtime.InteropServices;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects.OldPaperData;

[Component(AutoActivate = true)]
public sealed class OldPaperDataManagerDelegatesRegistrator
{
    private readonly IOldPaperDataManager _oldPaperDataManager;
    /// <summary>
    /// The delegates are kept in a field so they stay referenced by this instance; native code
    /// holds only function pointers, which the garbage collector does not track.
    /// </summary>
    private readonly OldPaperDataManagerDelegates _delegates;

    public OldPaperDataManagerDelegatesRegistrator(IOldPaperDataManager oldPaperDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(oldPaperDataManager, nameof(oldPaperDataManager));
        _oldPaperDataManager = oldPaperDataManager;
        _delegates = new OldPaperDataManagerDelegates
        {
            IsOldPaperData = _oldPaperDataManager.IsOldPaperData,
            GetOldPaperData = GetOldPaperData
        };
        // Registration happens in the constructor, so both delegates exist before native code can
        // call them.
        RegisterWoPaperManagerDelegates(_delegates);
    }

    /// <summary>
    /// Native code supplies paperDataPtr, and it is handed back unchanged to WoPaperData_Set. When
    /// no legacy data exists, the default PaperData values are what get written.
    /// </summary>
    private void GetOldPaperData(IntPtr paperDataPtr)
    {
        var paperData = _oldPaperDataManager.GetOldPaperData();
        WoPaperData_Set(paperDataPtr, paperData.PaperId, paperData.AcadUnit, paperData.PaperScale, paperData.PaperName);
    }

    /// <summary>
    /// Sequential layout fixes the order in which native code finds the function pointers:
    /// IsOldPaperData first, then GetOldPaperData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct OldPaperDataManagerDelegates
    {
        [MarshalAs(UnmanagedType.FunctionPtr)] internal IsOldPaperDataDelegate IsOldPaperData;
        [MarshalAs(UnmanagedType.FunctionPtr)] internal GetOldPaperDataDelegate GetOldPaperData;

        /// <summary>
        /// Cdecl here matches the calling convention used by the DllImports below.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal delegate bool IsOldPaperDataDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal delegate void GetOldPaperDataDelegate(IntPtr paperDataPtr);
    }

    /// <summary>
    /// Регистрирует указанные делегаты внутри wo engin
    /// </summary>
    /// 
    /// <param name="delegates">делегаты, обертывающие kit-little вызовы</param>
    [DllImport("CwWoEngine.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern
    void RegisterWoPaperManagerDelegates(OldPaperDataManagerDelegates delegates);

    /// <summary>
    /// Задает данные в paper data в CwWoEngine.dll
    /// </summary>
    /// 
    /// <param name="paperDataPtr">ссылка на необходимую структуру paper data</param>
    /// <param name="paperId">id листа</param>
    /// <param name="acadUnit">acadUnit</param>
    /// <param name="paperScale">paperScale</param>
    /// <param name="paperName">paperName</param>
    [DllImport("CwWoEngine.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode )]
    static extern void WoPaperData_Set(
        IntPtr paperDataPtr,
        int paperId,
        double acadUnit,
        double paperScale,
        [MarshalAs(UnmanagedType.LPWStr)] String paperName);
}
