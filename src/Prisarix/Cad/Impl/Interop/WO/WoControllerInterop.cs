/*
 * Lets native code read and drive managed object controllers through callbacks. The constructor
 * fills a struct of function-pointer delegates with this class's private methods and passes it to
 * the native registration export. Native code then calls a callback with the address of one of its
 * objects. GetT maps that address to the managed IWoController through ObjectFromAddress, and the
 * callback reads or writes one property or calls one method on it. Apart from the delegate struct,
 * which must stay referenced while native code may call through it, the class keeps no state.
 */
using System;
using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using JetBrains.Annotations;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.Interop.WO
{
    [UsedImplicitly]
    [Utils.ComponentAttribute(AutoActivate = true)]
    public sealed class WoControllerInterop
    {
        /// <summary>
        /// Keeping the struct in a field keeps every delegate object referenced for as long as this
        /// instance lives. Native code keeps only function pointers, and once a delegate is
        /// garbage-collected its pointer is no longer valid to call.
        /// </summary>
        private readonly WoControllerDelegates _delegates;

        public WoControllerInterop()
        {
            // The order of this initializer does not matter. The native side sees the fields in
            // the struct's declaration order, so each method must go to the field whose delegate
            // signature matches it.
            _delegates = new WoControllerDelegates
            {
                CopyFrom = CopyFrom,
                GetAcadUnit = GetAcadUnit,
                SetAcadUnit = SetAcadUnit,
                SetScaleFactor = SetScaleFactor,
                GetScaleFactor = GetScaleFactor,
                GetAllowOrientation = GetAllowOrientation,
                SetAllowOrientation = SetAllowOrientation,
                GetCompositOwner = GetCompositOwner,
                SetCompositOwner = SetCompositOwner,
                GetUgoId = GetUgoId,
                SetUgoId = SetUgoId,
                GetOrigUgoId = GetOrigUgoId,
                SetOrigUgoId = SetOrigUgoId,
                SetIsIndependent = SetIsIndependent,
                IsIndependent = IsIndependent,
                SetVolumeIncut = SetVolumeIncut,
                GetIsVolumeIncut = GetIsVolumeIncut,
                SetPermanent3DMode = SetPermanent3DMode,
                GetPermanent3DMode = GetPermanent3DMode,
                UnhighlightObject = UnhighlightObject,
                HighlightObject = HighlightObject,
                SetObjectDepositId = SetObjectDepositId,
                GetObjectDepositId = GetObjectDepositId,
                SetWoClass = SetWoClass,
                GetWoClass = GetWoClass,
                SetWoType = SetWoType,
                GetWoType = GetWoType,
                SetWoPourposeType = SetWoPourposeType,
                GetWoPourposeType = GetWoPourposeType,
                IsSoftGripMode = IsSoftGripMode,
                GetWoDataPtr = GetWoDataPtr,
                GetConnDataPtr = GetConnDataPtr,
                GetDsDataPtr = GetDsDataPtr
            };

            // Runs only after every field is assigned, because a field left unassigned would be
            // marshaled as a null function pointer.
            RegisterWoControllerDelegates(_delegates);
        }

        #region Dll Import

        /// <summary>
        /// Cdecl must match the native export. The struct is passed by value, and each delegate
        /// field is converted to an unmanaged function pointer during the call.
        /// </summary>
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void RegisterWoControllerDelegates(WoControllerDelegates delegates);

        #endregion

        #region Structures

        // ReSharper disable NotAccessedField.Local
        // ReSharper disable InconsistentNaming

        /**
             *  The notation of parameters differes in different delegates
             *  if where is any differences between parameter name and variable
             *  class member name In fact:
             *
             *  first parameter   = object address C++
             *  second parameter  = variable
             *
             */

        private struct WoControllerDelegates
        {
            #region Delegates

            /// <summary>
            /// The struct uses C#'s default sequential layout, so native code reads these function
            /// pointers in field declaration order. Inserting, removing or reordering a field
            /// shifts every later slot, and the native side would then call the wrong method with
            /// the wrong signature.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void CopyFromDelegate(nint thisObjAddr, nint otherObjPtr);

            /// <summary>
            /// FunctionPtr makes the marshaler pass this delegate as a callable unmanaged pointer
            /// rather than as an object reference.
            /// </summary>
            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal CopyFromDelegate CopyFrom;

            /// <summary>
            /// The three data-pointer callbacks return the ToIntPtr value of a sub-object of the
            /// resolved controller: WoData, DsData or ConnectionController. The native side gets an
            /// address back, not a copy of the data.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate nint GetWoDataPtrDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetWoDataPtrDelegate GetWoDataPtr;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate nint GetDsDataPtrDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetDsDataPtrDelegate GetDsDataPtr;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate nint GetConnDataPtrDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetConnDataPtrDelegate GetConnDataPtr;

            /// <summary>
            /// ObjectId crosses the boundary by value as both a return value and a parameter, so no
            /// managed reference escapes to native code here.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate ObjectId GetCompositOwnerDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetCompositOwnerDelegate GetCompositOwner;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetCompositOwnerDelegate(nint objAddr, ObjectId val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetCompositOwnerDelegate SetCompositOwner;

            /// <summary>
            /// I1 marshals the bool as a single byte. Without it, the default is the four-byte
            /// Win32 BOOL, which would not match the one-byte value this attribute describes.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.I1)]
            internal delegate bool IsIndependentDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal IsIndependentDelegate IsIndependent;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetIsIndependentDelegate(nint objAddr,
                [MarshalAs(UnmanagedType.I1)] bool indepMode);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetIsIndependentDelegate SetIsIndependent;

            /// <summary>
            /// changeOrigId also needs I1 because it follows the ObjectId in the same cdecl call. A
            /// size mismatch would misread it.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetUgoIdDelegate(nint objAddr, ObjectId ugoId,
                [MarshalAs(UnmanagedType.I1)] bool changeOrigId);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetUgoIdDelegate SetUgoId;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate ObjectId GetUgoIdDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetUgoIdDelegate GetUgoId;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate ObjectId GetOrigUgoIdDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetOrigUgoIdDelegate GetOrigUgoId;

            /// <summary>
            /// Unlike SetUgoId, this slot has no flag and writes only the original id.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetOrigUgoIdDelegate(nint objAddr, ObjectId id);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetOrigUgoIdDelegate SetOrigUgoId;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.I1)]
            internal delegate bool GetAllowOrientationDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetAllowOrientationDelegate GetAllowOrientation;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetAllowOrientationDelegate(nint abjAddr,
                [MarshalAs(UnmanagedType.I1)] bool allowOrient);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetAllowOrientationDelegate SetAllowOrientation;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.I1)]
            internal delegate bool GetIsVolumeIncutDelegate(nint abjAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetIsVolumeIncutDelegate GetIsVolumeIncut;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetVolumeIncutDelegate(nint abjAddr, [MarshalAs(UnmanagedType.I1)] bool val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetVolumeIncutDelegate SetVolumeIncut;

            /// <summary>
            /// colorId arrives as a plain int, and the color conversion happens on the managed
            /// side.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void HighlightObjectDelegate(nint objAddr, int colorId);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal HighlightObjectDelegate HighlightObject;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void UnhighlightObjectDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal UnhighlightObjectDelegate UnhighlightObject;

            /// <summary>
            /// Scale factor and unit travel as doubles in both directions, and the managed side
            /// does no conversion or range check.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetScaleFactorDelegate(nint objAddr, double val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetScaleFactorDelegate SetScaleFactor;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate double GetScaleFactorDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetScaleFactorDelegate GetScaleFactor;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetAcadUnitDelegate(nint objAddr, double val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetAcadUnitDelegate SetAcadUnit;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate double GetAcadUnitDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetAcadUnitDelegate GetAcadUnit;

            /// <summary>
            /// The deposit id and the purpose type are raw ints. Any meaning of their values is
            /// left to the controller.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetObjectDepositIdDelegate(nint objAddr, int val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetObjectDepositIdDelegate SetObjectDepositId;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate int GetObjectDepositIdDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetObjectDepositIdDelegate GetObjectDepositId;

            /// <summary>
            /// WiseObjectType and ClassType values are passed through unchanged in both directions.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetWoTypeDelegate(nint objAddr, WiseObjectType val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetWoTypeDelegate SetWoType;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate WiseObjectType GetWoTypeDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetWoTypeDelegate GetWoType;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetWoClassDelegate(nint objAddr, ClassType val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetWoClassDelegate SetWoClass;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate ClassType GetWoClassDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetWoClassDelegate GetWoClass;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetWoPourposeTypeDelegate(nint objAddr, int val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetWoPourposeTypeDelegate SetWoPourposeType;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate int GetWoPourposeTypeDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetWoPourposeTypeDelegate GetWoPourposeType;

            /// <summary>
            /// Like the other one-byte bools, the return is marshaled with I1.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.I1)]
            internal delegate bool IsSoftGripModeDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal IsSoftGripModeDelegate IsSoftGripMode;

            /// <summary>
            /// These two Permanent3DMode callbacks carry no I1 attribute, so their bool uses the
            /// default four-byte BOOL marshaling, unlike every other bool in this struct.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate bool GetPermanent3DModeDelegate(nint objAddr);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetPermanent3DModeDelegate GetPermanent3DMode;

            [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            internal delegate void SetPermanent3DModeDelegate(nint objAddr, bool val);

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal SetPermanent3DModeDelegate SetPermanent3DMode;

            #endregion
        }

        #endregion

        #region Functions

        /// <summary>
        /// Each callback below resolves the address again with GetT on every call and then does one
        /// read, write or method call on the controller. Nothing is cached between calls, so a
        /// controller's current state is always the one returned.
        /// </summary>
        private nint GetDsDataPtr(nint objAddr)
        {
            return GetT(objAddr).DsData.ToIntPtr;
        }

        private nint GetConnDataPtr(nint objAddr)
        {
            return GetT(objAddr).ConnectionController.ToIntPtr;
        }

        private nint GetWoDataPtr(nint objAddr)
        {
            return GetT(objAddr).WoData.ToIntPtr;
        }

        /// <summary>
        /// Read-only to native code: the struct has no setter slot for soft grip mode.
        /// </summary>
        private bool IsSoftGripMode(nint objAddr)
        {
            return GetT(objAddr).IsSoftGripMode;
        }

        /// <summary>
        /// The purpose type is returned as the controller's raw int with no mapping.
        /// </summary>
        private int GetWoPourposeType(nint objAddr)
        {
            return GetT(objAddr).PourposeType;
        }

        private void SetWoPourposeType(nint objAddr, int val)
        {
            GetT(objAddr).PourposeType = val;
        }

        private WiseObjectType GetWoType(nint objAddr)
        {
            return GetT(objAddr).WoType;
        }

        private void SetWoType(nint objAddr, WiseObjectType val)
        {
            GetT(objAddr).WoType = val;
        }

        private ClassType GetWoClass(nint objAddr)
        {
            return GetT(objAddr).WoClassType;
        }

        private void SetWoClass(nint objAddr, ClassType val)
        {
            GetT(objAddr).WoClassType = val;
        }

        private int GetObjectDepositId(nint objAddr)
        {
            return GetT(objAddr).DepositId;
        }

        private void SetObjectDepositId(nint objAddr, int val)
        {
            GetT(objAddr).DepositId = val;
        }

        /// <summary>
        /// Converts the native integer color id through CwColor.ConvertIntToColor before passing it
        /// to the controller.
        /// </summary>
        private void HighlightObject(nint objAddr, int colorId)
        {
            GetT(objAddr).HighlightObject(CwColor.ConvertIntToColor(colorId));
        }

        private void UnhighlightObject(nint objAddr)
        {
            GetT(objAddr).UnhighlightObject();
        }

        /// <summary>
        /// The native value and the controller property are the same double, so what native code
        /// sets is exactly what it reads back.
        /// </summary>
        private double GetScaleFactor(nint objAddr)
        {
            return GetT(objAddr).ScaleFactor;
        }

        private void SetScaleFactor(nint objAddr, double val)
        {
            GetT(objAddr).ScaleFactor = val;
        }

        private bool GetIsVolumeIncut(nint objAddr)
        {
            return GetT(objAddr).IsVolumeIncut;
        }

        private void SetVolumeIncut(nint objAddr, bool val)
        {
            GetT(objAddr).IsVolumeIncut = val;
        }

        /// <summary>
        /// The native IsIndependent slot maps to the controller's IsIndependentMode property.
        /// SetIsIndependent below writes that same property.
        /// </summary>
        private bool IsIndependent(nint objAddr)
        {
            return GetT(objAddr).IsIndependentMode;
        }

        private void SetIsIndependent(nint objAddr, bool indepMode)
        {
            GetT(objAddr).IsIndependentMode = indepMode;
        }

        /// <summary>
        /// Assigns the OrigUgoId property directly, without going through the controller's SetUgoId
        /// method.
        /// </summary>
        private void SetOrigUgoId(nint objAddr, ObjectId id)
        {
            GetT(objAddr).OrigUgoId = id;
        }

        private ObjectId GetOrigUgoId(nint objAddr)
        {
            return GetT(objAddr).OrigUgoId;
        }

        /// <summary>
        /// Forwards the flag to the controller's own SetUgoId, which decides whether the original
        /// id changes along with the current one.
        /// </summary>
        private void SetUgoId(nint objAddr, ObjectId ugoId, bool changeOrigId)
        {
            GetT(objAddr).SetUgoId(ugoId, changeOrigId);
        }

        private ObjectId GetUgoId(nint objAddr)
        {
            return GetT(objAddr).UgoId;
        }

        /// <summary>
        /// The composite owner is an ObjectId stored on the controller and passed through
        /// unchanged.
        /// </summary>
        private void SetCompositOwner(nint objAddr, ObjectId val)
        {
            GetT(objAddr).CompositOwner = val;
        }

        private ObjectId GetCompositOwner(nint objAddr)
        {
            return GetT(objAddr).CompositOwner;
        }

        private void SetAllowOrientation(nint objAddr, bool val)
        {
            GetT(objAddr).AllowOrientation = val;
        }

        private bool GetAllowOrientation(nint objAddr)
        {
            return GetT(objAddr).AllowOrientation;
        }

        private void SetAcadUnit(nint objAddr, double val)
        {
            GetT(objAddr).AcadUnit = val;
        }

        private double GetAcadUnit(nint objAddr)
        {
            return GetT(objAddr).AcadUnit;
        }

        /// <summary>
        /// The value here comes through the default four-byte BOOL marshaling declared for this
        /// slot.
        /// </summary>
        private void SetPermanent3DMode(nint objAddr, bool val)
        {
            GetT(objAddr).Permanent3dMode = val;
        }

        private bool GetPermanent3DMode(nint objAddr)
        {
            return GetT(objAddr).Permanent3dMode;
        }

        /// <summary>
        /// thisObjAddr is the target and otherObjPtr is the source. Both are resolved before the
        /// copy, and the target controller's CopyFrom reads from the source controller.
        /// </summary>
        private void CopyFrom(nint thisObjAddr, nint otherObjPtr)
        {
            var pThisObj = GetT(thisObjAddr);
            var pOtherObj = GetT(otherObjPtr);

            pThisObj.CopyFrom(pOtherObj);
        }

        /// <summary>
        /// Maps a native object address back to its managed controller. Every callback goes through
        /// this method, so a change to the lookup affects all of them at once.
        /// </summary>
        private IWoController GetT(nint addPtr)
        {
            return ObjectFromAddress.GetT<IWoController>(addPtr);
        }

        #endregion
    }
}
