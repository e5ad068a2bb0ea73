/*
 * Exposes managed wise-object data containers to the native CwWiseObject.dll library through
 * callbacks. It packs getter and setter callbacks for each container property, plus one copy
 * callback, into a single struct of function pointers. It hands that struct to the native side
 * once, when an instance is constructed. The property callbacks come from FieldDelegat instances,
 * each built from a getter lambda and a setter lambda. The copy callback resolves raw object
 * addresses itself. Enum and colour properties cross the boundary as ints, and the rest keep their
 * int, ObjectId, bool or double type.
 */
using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.Interop.WO;

[Component(AutoActivate = true)]
public sealed class WlAcDbWiseObjectContainerInterop
{
    /// <summary>
    /// The marshaler passes this struct by value as a sequential block of function pointers, so the
    /// native side finds each callback by position. Field order and count must match what the
    /// native library expects, including CopyFrom sitting between the IsCpModified pair and the
    /// Permanent3dMode pair.
    /// </summary>
    private struct WoDataDelegates
    {
        /// <summary>
        /// Because of this MarshalAs attribute, the marshaler hands over a native function pointer
        /// rather than a delegate object. Each get/set pair is bound in the constructor to the
        /// FieldDelegat field of the same property.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldIntValueDelegate GetContVersion;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldIntValueDelegate SetContVersion;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldObjectIdValueDelegate GetUgoId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldObjectIdValueDelegate SetUgoId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldObjectIdValueDelegate GetOrigUgoId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldObjectIdValueDelegate SetOrigUgoId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldObjectIdValueDelegate GetCompOwnerId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldObjectIdValueDelegate SetCompOwnerId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetAllowOrient;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetAllowOrient;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetCurrentHl;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetCurrentHl;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldIntValueDelegate GetHlColor;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldIntValueDelegate SetHlColor;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldDoubleValueDelegate GetScaleFactor;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldDoubleValueDelegate SetScaleFactor;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldDoubleValueDelegate GetAcadUnit;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldDoubleValueDelegate SetAcadUnit;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldIntValueDelegate GetWoType;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldIntValueDelegate SetWoType;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldIntValueDelegate GetWoClassType;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldIntValueDelegate SetWoClassType;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldIntValueDelegate GetPourposeType;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldIntValueDelegate SetPourposeType;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldIntValueDelegate GetDepId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldIntValueDelegate SetDepId;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetIsIncut;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetIsIncut;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetIsIndependentMode;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetIsIndependentMode;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetSoftGripMode;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetSoftGripMode;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetIsCpModified;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetIsCpModified;

        /// <summary>
        /// This is the only entry not backed by a FieldDelegat. It is bound to CopyData and
        /// receives two object addresses instead of one field value.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public CopyFromDelegate CopyFrom;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.GetFieldBoolValueDelegate GetPermanent3dMode;

        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FieldsDelegates.SetFieldBoolValueDelegate SetPermanent3dMode;
    }

    /// <summary>
    /// Both arguments are native addresses of containers, with the destination first and the source
    /// second, matching how CopyData uses them.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void CopyFromDelegate(nint thisObjPtr, nint copyFromPtr);

    /// <summary>
    /// This is called once per instance, from the constructor. The struct is passed by value, so
    /// every delegate field is converted to a function pointer during this call.
    /// </summary>
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void RegisterWoDataDelegates(WoDataDelegates delegates);

    /// <summary>
    /// This field keeps every delegate referenced for as long as this instance lives. Function
    /// pointers made from delegates stop being valid once those delegates are garbage collected.
    /// </summary>
    private readonly WoDataDelegates _dataDelegates;

    /// <summary>
    /// Field initializers such as _contVersion run before this body even though they are declared
    /// further down. That is why each FieldDelegat already exists when its GetField and SetField
    /// are captured here.
    /// </summary>
    public WlAcDbWiseObjectContainerInterop()
    {
        _dataDelegates = new WoDataDelegates
        {
            GetContVersion = _contVersion.GetField,
            SetContVersion = _contVersion.SetField,
            GetUgoId = _ugoId.GetField,
            SetUgoId = _ugoId.SetField,
            GetOrigUgoId = _origUgoId.GetField,
            SetOrigUgoId = _origUgoId.SetField,
            GetCompOwnerId = _compOwnerId.GetField,
            SetCompOwnerId = _compOwnerId.SetField,
            GetAllowOrient = _allowOrient.GetField,
            SetAllowOrient = _allowOrient.SetField,
            GetCurrentHl = _currentHl.GetField,
            SetCurrentHl = _currentHl.SetField,
            GetHlColor = _hlColor.GetField,
            SetHlColor = _hlColor.SetField,
            GetScaleFactor = _scaleFactor.GetField,
            SetScaleFactor = _scaleFactor.SetField,
            GetAcadUnit = _acadUnit.GetField,
            SetAcadUnit = _acadUnit.SetField,
            GetWoType = _woType.GetField,
            SetWoType = _woType.SetField,
            GetWoClassType = _woClassType.GetField,
            SetWoClassType = _woClassType.SetField,
            GetPourposeType = _woPourposeType.GetField,
            SetPourposeType = _woPourposeType.SetField,
            GetDepId = _depId.GetField,
            SetDepId = _depId.SetField,
            GetIsIncut = _isIncut.GetField,
            SetIsIncut = _isIncut.SetField,
            GetIsIndependentMode = _isIndependentMode.GetField,
            SetIsIndependentMode = _isIndependentMode.SetField,
            GetSoftGripMode = _softGripMode.GetField,
            SetSoftGripMode = _softGripMode.SetField,
            GetIsCpModified = _isCpModified.GetField,
            SetIsCpModified = _isCpModified.SetField,
            CopyFrom = CopyData,
            GetPermanent3dMode = _permanent3DMode.GetField,
            SetPermanent3dMode = _permanent3DMode.SetField
        };

        // Registration comes after the struct is fully populated, so the native side never
        // receives a partly filled table. An unassigned delegate field would be marshaled as a
        // null pointer.
        RegisterWoDataDelegates(_dataDelegates);
    }

    /// <summary>
    /// This method is static because it uses no instance state. Both containers are looked up from
    /// their addresses on each call, and the destination then pulls its values from the source
    /// through the container's own CopyFrom.
    /// </summary>
    private static void CopyData(nint thisObjPtr, nint copyFromPtr)
    {
        var thisData = ObjectFromAddress.GetT<ICadWoDataContainer>(thisObjPtr);
        var copyFromData = ObjectFromAddress.GetT<ICadWoDataContainer>(copyFromPtr);
        thisData.CopyFrom(copyFromData);
    }

    /// <summary>
    /// Each FieldDelegat pairs one getter lambda with one setter lambda for a single container
    /// property. Its value type matches the int, ObjectId, bool or double carried by the
    /// corresponding native delegate.
    /// </summary>
    private readonly FieldDelegat<ICadWoDataContainer, int> _contVersion = new(x => x.ContVersion, (x, val) => x.ContVersion = val);
    private readonly FieldDelegat<ICadWoDataContainer, ObjectId> _ugoId = new(x => x.UgoId, (x, val) => x.UgoId = val);
    private readonly FieldDelegat<ICadWoDataContainer, ObjectId> _origUgoId = new(x => x.OrigUgoId, (x, val) => x.OrigUgoId = val);
    private readonly FieldDelegat<ICadWoDataContainer, ObjectId> _compOwnerId = new(x => x.CompOwnerId, (x, val) => x.CompOwnerId = val);
    private readonly FieldDelegat<ICadWoDataContainer, bool> _allowOrient = new(x => x.AllowOrient, (x, val) => x.AllowOrient = val);
    private readonly FieldDelegat<ICadWoDataContainer, bool> _currentHl = new(x => x.CurrentHl, (x, val) => x.CurrentHl = val);
    /// <summary>
    /// The highlight colour crosses the boundary as a packed ARGB int. Reads use ToArgb, and writes
    /// rebuild the colour through CwColor.ConvertIntToColor.
    /// </summary>
    private readonly FieldDelegat<ICadWoDataContainer, int> _hlColor = new(x => x.HlColor.ToArgb(), (x, val) => x.HlColor = CwColor.ConvertIntToColor(val));
    private readonly FieldDelegat<ICadWoDataContainer, double> _scaleFactor = new(x => x.ScaleFactor, (x, val) => x.ScaleFactor = val);
    private readonly FieldDelegat<ICadWoDataContainer, double> _acadUnit = new(x => x.AcadUnit, (x, val) => x.AcadUnit = val);
    /// <summary>
    /// Enum properties travel as their underlying int. Casting an int back to WiseObjectType, or to
    /// ClassType on the next line, never throws, so an int with no named member is stored as it is.
    /// </summary>
    private readonly FieldDelegat<ICadWoDataContainer, int> _woType = new(x => (int)x.WoType, (x, val) => x.WoType = (WiseObjectType)val);
    private readonly FieldDelegat<ICadWoDataContainer, int> _woClassType = new(x => (int)x.WoClassType, (x, val) => x.WoClassType = (ClassType)val);
    /// <summary>
    /// PourposeType is already an int on the container, so unlike the two enum fields above it
    /// passes through without a cast.
    /// </summary>
    private readonly FieldDelegat<ICadWoDataContainer, int> _woPourposeType = new(x => x.PourposeType, (x, val) => x.PourposeType = val);
    private readonly FieldDelegat<ICadWoDataContainer, int> _depId = new(x => x.DepId, (x, val) => x.DepId = val);
    private readonly FieldDelegat<ICadWoDataContainer, bool> _isIncut = new(x => x.IsIncut, (x, val) => x.IsIncut = val);
    private readonly FieldDelegat<ICadWoDataContainer, bool> _isIndependentMode = new(x => x.IsIndependentMode, (x, val) => x.IsIndependentMode = val);
    private readonly FieldDelegat<ICadWoDataContainer, bool> _softGripMode = new(x => x.SoftGripMode, (x, val) => x.SoftGripMode = val);
    private readonly FieldDelegat<ICadWoDataContainer, bool> _isCpModified = new(x => x.IsCpModified, (x, val) => x.IsCpModified = val);
    /// <summary>
    /// In the struct this pair comes last, after CopyFrom. Its position there, not its place in
    /// this list, decides where the native side finds it.
    /// </summary>
    private readonly FieldDelegat<ICadWoDataContainer, bool> _permanent3DMode = new(x => x.Permanent3dMode, (x, val) => x.Permanent3dMode = val);
}
