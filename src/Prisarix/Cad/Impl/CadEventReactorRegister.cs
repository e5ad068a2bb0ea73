/*
 * Bridges callbacks from the native CwWoEngine.dll into the managed IEventReactor. Each Cdecl
 * delegate type describes one callback signature, and WoUpEventorSinkMethods gathers one delegate
 * per callback into the sequential table that IWoUpEventorSink_setMethods takes. The two jig
 * callbacks convert coordinates on the way through: points arriving from native code are scaled to
 * model units before the reactor sees them, and the reactor's points are scaled back before they
 * return. Both directions read the current paper id from IAcadDBSetter on each call and use the
 * cad unit size of that paper through ICadScaleService.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CallingConvention = System.Runtime.InteropServices.CallingConvention;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Register event reactor in Autocad DLL
/// </summary>
[Component(AutoActivate = true)]
public sealed class CadEventReactorRegister
{
	private readonly IEventReactor _eventReactor;
	private readonly IAcadDBSetter _acadDBSetter;
	private readonly ICadScaleService _cadScaleService;
	/// <summary>
	/// Holds the delegate table passed to native code. Native code keeps only the function
	/// pointers, so the delegates must stay reachable through this field; otherwise the garbage
	/// collector may collect them and leave those pointers dangling.
	/// </summary>
	private readonly WoUpEventorSinkMethods _woUpEventorSinkMethods;

	/// <summary>
	/// SizeParamIndex = 1 tells the marshaller to size objIds from the size argument, so a native
	/// call with size 3 yields a three-element managed array.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode ObjectMovedDelegate(
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds,
		int size);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode ObjectNeedUpdateDelegate(
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds,
		int size);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode WoCopiedDelegate(
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds,
		int size);

	/// <summary>
	/// Each array has its own length argument: objIds is sized by idsSize and eraseFlags by
	/// flagsSize, so the marshaller reads the two lengths separately.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode WoErasedDelegate(
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds,
		int idsSize,
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] bool[] eraseFlags,
		int flagsSize);

	/// <summary>
	/// The I1 return marshals the managed bool as a single byte, matching a one-byte native bool
	/// rather than the default four-byte Win32 BOOL.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private unsafe delegate bool CanLineSplitDelegate(GlobalId lnId);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode LineSplitedDelegate(GlobalId fPart, GlobalId sPart, GlobalId oldId);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private unsafe delegate bool CanUniteDelegate(GlobalId fPart, GlobalId sPart, int fCpInd, int sCpInd);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode LineUnitedDelegate(GlobalId newId, GlobalId fPart, GlobalId sPart);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode LineOrientationChangedDelegate(GlobalId lineId);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private unsafe delegate bool ShouldRotateUgoDelegate(GlobalId objId);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode UndoEndedDelegate();

	/// <summary>
	/// nextPnts is a raw native pointer that ConnJigInputNextVertex wraps in PointArrayWrapper to
	/// append the traced points. The two bool flags are marshalled as single bytes.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate ErrCode ConnJigInputNextVertexDelegate(
		Point3d nextPnt,
		IntPtr nextPnts,
		[MarshalAs(UnmanagedType.I1)] bool traceFromObject,
		[MarshalAs(UnmanagedType.I1)] bool isFinal);

	/// <summary>
	/// jigPos is an out parameter that is written back to native code after the method converts it
	/// from model units.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate ErrCode ElemJigInputNextVertexDelegate(
		Point3d mousePointerPos,
		out Point3d jigPos,
		double wallOffset);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode LinkedToTargedObjectDelegate(
		GlobalId targedId,
		int targedCpIndex);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode ObjectContourGripDelegate(
		[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds,
		int size);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode ConnJigInputNextVertexCompletedDelegate(
		Point3d pickedPoint);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private unsafe delegate ErrCode ConnJigBeginDelegate();

	/// <summary>
	/// Sequential layout keeps the fields in declaration order, so their order must match the slot
	/// order of the native table; reordering them would bind callbacks to the wrong slots.
	/// FunctionPtr marshals each delegate as an unmanaged function pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	private struct WoUpEventorSinkMethods
	{
		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ObjectMovedDelegate ObjectMovedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ObjectNeedUpdateDelegate ObjectNeedUpdateFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal WoCopiedDelegate WoCopiedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal WoErasedDelegate WoErasedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal CanLineSplitDelegate CanLineSplitFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal LineSplitedDelegate LineSplitedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal CanUniteDelegate CanUniteFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal LineUnitedDelegate LineUnitedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal LineOrientationChangedDelegate LineOrientationChangedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ShouldRotateUgoDelegate ShouldRotateUgoFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal UndoEndedDelegate UndoEndedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ConnJigInputNextVertexDelegate ConnJigInputNextVertexFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ElemJigInputNextVertexDelegate ElemJigInputNextVertexFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal LinkedToTargedObjectDelegate LinkedToTargedObjectFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ObjectContourGripDelegate ObjectContourGripFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ConnJigInputNextVertexCompletedDelegate ConnJigInputNextVertexCompletedFuncPtr;

		[MarshalAs(UnmanagedType.FunctionPtr)]
		internal ConnJigBeginDelegate ConnJigBeginFuncPtr;
	}

	[DllImport("CwWoEngine.dll", CallingConvention = CallingConvention.Cdecl)]
	private static extern void IWoUpEventorSink_setMethods(WoUpEventorSinkMethods methods);

	/// <summary>
	/// Called by native code while the connection jig moves. The incoming point is multiplied by
	/// the current paper's cad unit size before it reaches the reactor, so with a unit size of 10
	/// the point (1, 2, 0) becomes (10, 20, 0). The reactor's points are divided by that size on
	/// the way back.
	/// </summary>
	private ErrCode ConnJigInputNextVertex(
		Point3d nextPnt,
		IntPtr nextPnts,
		bool traceFromObject,
		bool isFinal)
	{
		// Jig moving conection line right now
		var scaledNextPoint = GetPointScaledToModel(nextPnt);
		var result = _eventReactor.connJigInputNextVertex(
			scaledNextPoint,
			out var points,
			traceFromObject,
			isFinal);

		// A null point list from the reactor throws here rather than leaving the native array
		// unchanged, even when result reports success.
		Guard.ThrowIf.Variable.IsNull(points, nameof(points));
		var scaledPoints = GetPointsScaledFromModel(points!);
		// GetPointsScaledFromModel returns a lazy sequence, so the scaling runs here as AddRange
		// enumerates it, appending to the native array that nextPnts points at.
		var pointArrayWrapper = new PointArrayWrapper(nextPnts);
		pointArrayWrapper.AddRange(scaledPoints);
		// The reactor's error code is returned unchanged, and the points are appended whatever
		// that code is.
		return result;
	}

	private ErrCode ElemJigInputNextVertex(Point3d mousePointerPos, out Point3d jigPos, double wallOffset)
	{
		// Jig moving all sorts of doors, walls, ducts etc right now
		var mpp = GetPointScaledToModel(mousePointerPos);
		var result = _eventReactor.elemJigInputNextVertex(mpp, out var jp, wallOffset);
		// jigPos is scaled back with the current paper's unit size. wallOffset is passed to the
		// reactor as received, without scaling.
		jigPos = GetPointScaledFromModel(jp);
		return result;
	}

	private Point3d GetPointScaledFromModel(Point3d point)
	{
		var paperId = _acadDBSetter.GetCurrentPaperId();
		return _cadScaleService.GetPointScaledFromModel(paperId, point);
	}

	/// <summary>
	/// The paper id is read once, when the method is called, and captured by the Select. The
	/// conversions themselves run only when the result is enumerated.
	/// </summary>
	private IEnumerable<Point3d> GetPointsScaledFromModel(IEnumerable<Point3d> points)
	{
		var paperId = _acadDBSetter.GetCurrentPaperId();
		return points.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p));
	}

	private Point3d GetPointScaledToModel(Point3d nextPnt)
	{
		var paperId = _acadDBSetter.GetCurrentPaperId();
		return _cadScaleService.GetPointScaledToModel(paperId, nextPnt);
	}
}
