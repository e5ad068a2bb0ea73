using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Utils;
using System;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.CadDwgInOut
{
    /// <summary>
    /// Registers native serialization callbacks for the serialized objects
    /// </summary>
    [Component(AutoActivate = true)]
    public sealed class CadDataFilerRegistrator
    {
        /// <summary>
        /// Resolver for serializer of our dll of serialized objects
        /// </summary>
        private readonly ICadDataSerializerResolver _serializerResolver;

        /// <summary>
        /// To avoid GC of passed delegat - strore it in field
        /// </summary>
        private readonly DataInDelegate _dataInDelegate;

        /// <summary>
        /// To avoid GC of passed delegat - strore it in field
        /// </summary>
        private readonly DataOutDelegate _dataOutDelegate;

        /// <summary>
        /// To avoid GC of passed delegat - strore it in field
        /// </summary>
        private readonly DataInExDelegate _dataInExDelegate;

        /// <summary>
        /// To avoid GC of passed delegat - strore it in field
        /// </summary>
        private readonly DataOutExDelegate _dataOutExDelegate;

        /// <summary>
        /// Creates component
        /// </summary>
        /// <param name="serializerResolver">Resolver for serializer of our dll of serialized objects</param>
        public CadDataFilerRegistrator(ICadDataSerializerResolver serializerResolver)
        {
            // A null resolver is rejected here, before any callback that would need it is handed
            // to native code.
            Guard.ThrowIf.Argument.IsNull(serializerResolver, nameof(serializerResolver));

            _serializerResolver = serializerResolver; 
            // Each delegate is kept in a readonly field so it lives as long as this component.
            // Native code holds only the raw function pointer, which does not keep the delegate
            // alive, so a collected delegate would leave that pointer dangling.
            _dataInDelegate = DataIn;
            _dataOutDelegate = DataOut;
            _dataInExDelegate = DataExIn;
            _dataOutExDelegate = DataExOut;

            // Registration happens in the constructor, so all four callbacks become active as soon
            // as the component is created. Every field must already be assigned at this point.
            RegisterDataSerializerDelegates(new CadDataFilerDelegates
            {
                DataIn = Marshal.GetFunctionPointerForDelegate(_dataInDelegate),
                DataOut = Marshal.GetFunctionPointerForDelegate(_dataOutDelegate),
                DataInEx = Marshal.GetFunctionPointerForDelegate(_dataInExDelegate),
                DataOutEx = Marshal.GetFunctionPointerForDelegate(_dataOutExDelegate)
            });
        }

        /// <summary>
        /// Cdecl here and on the delegate types must match what the native library expects; a
        /// mismatch corrupts the stack on each call.
        /// </summary>
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RegisterDataSerializerDelegates(CadDataFilerDelegates delegates);
       
        /// <summary>
        /// Handler of DataOut callback for the new objects
        /// </summary>
        /// <param name="objPtr">IntPtr of GCHandle of serialized object</param>
        /// <param name="filer">IntPtr of CDataFiler </param>
        /// <returns>Acad.ErrCode</returns>
        public Acad.ErrCode DataOut(IntPtr objPtr, IntPtr filer)
        {
            // The native side passes a GCHandle as an IntPtr, not the object itself. A handle that
            // has been freed or targets nothing ends in an exception instead of a silent no-op.
            object? obj = GCHandle.FromIntPtr(objPtr).Target;
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            // The serializer is chosen by the runtime type of the target, so every type that can
            // be saved must be known to the resolver.
            IDataSerializer serializer = _serializerResolver.GetDataSerializer(obj.GetType());
            IDataObjectFiler dataObjectFiler = new CadDataFiler(filer);
            return serializer.DataOut(dataObjectFiler, obj);
        }

        /// <summary>
        /// Handler of DataIn callback for the new objects
        /// </summary>
        /// <param name="objPtr">IntPtr of GCHandle of serialized object</param>
        /// <param name="filer">IntPtr of CDataFiler</param>
        /// <param name="versionId">Version of data</param>
        /// <returns>Acad.ErrCode</returns>
        public Acad.ErrCode DataIn(IntPtr objPtr, IntPtr filer, int versionId)
        {
            object? obj = GCHandle.FromIntPtr(objPtr).Target;
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            IDataSerializer serializer = _serializerResolver.GetDataSerializer(obj.GetType());
            IDataObjectFiler dataObjectFiler = new CadDataFiler(filer);
            return serializer.DataIn(dataObjectFiler, obj, versionId);
        }

        /// <summary>
        /// Handler of DataOut callback object with CAD 2019-migration
        /// </summary>
        /// <param name="objPtr">IntPtr of GCHandle of serialized object</param>
        /// <param name="filer">IntPtr of Native CDataFiler</param>
        /// <returns>Acad.ErrCode</returns>
        public Acad.ErrCode DataExOut(IntPtr objPtr, IntPtr filer)
        {
            object? obj = GCHandle.FromIntPtr(objPtr).Target;
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            IDataSerializer serializer = _serializerResolver.GetDataSerializer(obj.GetType());

            // The Ex path writes through the filer built by OldFilerCreator, not CadDataFiler, so
            // the bytes follow that filer's layout.
            IDataObjectFiler oldNativeFiler = OldFilerCreator.CreateOldFiler(filer);

            return serializer.DataOut(oldNativeFiler, obj);
        }

        /// <summary>
        /// Handler of DataIn callback for the objects with CAD 2019-migration
        /// </summary>
        /// <param name="objPtr">IntPtr of GCHandle of serialized object</param>
        /// <param name="filer">IntPtr of CDataFiler</param>
        /// <param name="versionId">Version of data</param>
        /// <returns>Acad.ErrCode</returns>
        public Acad.ErrCode DataExIn(IntPtr objPtr, IntPtr filer, int versionId)
        {
            object? obj = GCHandle.FromIntPtr(objPtr).Target;
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            IDataSerializer serializer = _serializerResolver.GetDataSerializer(obj.GetType());

            IDataObjectFiler objectFiler = OldFilerCreator.CreateOldFiler(filer);

            // Reading goes through a CadDataFiler that also carries the old-layout filer as
            // TestObjectFiler, so both readers see the same native filer.
            var testFiler = new CadDataFiler(filer) { TestObjectFiler = objectFiler };

            return serializer.DataIn(testFiler, obj, versionId);
        }


        #region Delegates definitions
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate Acad.ErrCode DataInDelegate(IntPtr objPtr, IntPtr filer, int versionId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate Acad.ErrCode DataInExDelegate(IntPtr objPtr, IntPtr filer, int versionId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate Acad.ErrCode DataOutDelegate(IntPtr objPtr, IntPtr filer);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate Acad.ErrCode DataOutExDelegate(IntPtr objPtr, IntPtr filer);

        #endregion
    }
}
