/*
 * Exposes the factory to native code. On construction it fills a struct of three Cdecl function
 * pointers and passes it once to the native library. Native code then calls back to create
 * controllers and DsData objects and to release them. Each create call wraps the raw pointers in
 * interop CAD objects, asks the factory for a handle-backed object and returns that handle as a
 * pointer, which native code later passes to ReleaseObject.
 */
using System.Runtime.InteropServices;
using Prisarix.Cad.Impl.Interop.CadObject;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.DataFactories;

[ComponentAttribute(AutoActivate = true)]
public sealed class CadDataFactoryInterop
{
    #region Fields

    /// <summary>
    /// Kept in a field so the delegates stay reachable while this instance lives; native code
    /// calling a collected delegate's function pointer would fail.
    /// </summary>
    private readonly CadDataFactoryInteropDelegates _delegates;
    private readonly ICadDataFactory _factory;

    #endregion

    #region Constructors

    public CadDataFactoryInterop(ICadDataFactory factory)
    {
        Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));

        _factory = factory;
        _delegates = new CadDataFactoryInteropDelegates
        {
            CreateWoController = CreateWoController,
            CreateDsData = CreateDsData,
            ReleaseObject = ReleaseObject
        };

        // Must run after all three delegates are assigned, since the struct is marshalled to
        // native code at this call.
        RegisterInteropWoFactoryDelegates(_delegates);
    }

    #endregion

    #region Methods

    private void ReleaseObject(nint addrPtr)
    {
        _factory.ReleaseObject(addrPtr);
    }

    private nint CreateDsData(nint cadObjPtr)
    {
        var cadObj = new CadInteropObject(cadObjPtr);
        return _factory.CreateDsData(cadObj, true).ToIntPtr;
    }

    private nint CreateWoController(nint cadEntPtr, nint cadObjPtr)
    {
        var cadObj = new CadInteropEntity(cadEntPtr, cadObjPtr);
        return _factory.CreateWoController(cadObj, true).ToIntPtr;
    }

    #endregion

    #region Extern

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void RegisterInteropWoFactoryDelegates(CadDataFactoryInteropDelegates delegates);

    #endregion

    #region Structures

    // ReSharper disable once InconsistentNaming
    [StructLayout(LayoutKind.Sequential)]
    private struct CadDataFactoryInteropDelegates
    {
        /// <summary>
        /// The fields marshal as function pointers in declared order, so reordering them changes
        /// the layout native code reads.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate nint CreateWoControllerDelegate(nint cadEntPtr, nint cadObjPtr);

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal CreateWoControllerDelegate CreateWoController;
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate nint CreateDsDataDelegate(nint cadObjPtr);

        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal CreateDsDataDelegate CreateDsData;
        
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate void ReleaseObjectDelegate(nint addrPtr);
        
        [MarshalAs(UnmanagedType.FunctionPtr)]
        internal ReleaseObjectDelegate ReleaseObject;
        
    }

    #endregion
}
