/*
 * Lets native code in CwWiseObject.dll operate on connection data owned by managed objects, by
 * handing it a table of managed callbacks. The constructor fills a struct of delegates, one per
 * operation, and passes it to the native registration function. When native code calls through one
 * of those pointers, it passes the address of an object. The matching method resolves that address
 * to an IWoConnectionController through GetT and forwards the remaining arguments. Results go back
 * by return value, ref parameters or native arrays. The delegate struct is kept in a field for as
 * long as this instance lives.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.Interop.ARRT;
using Prisarix.Cad.Impl.Interop.String;
using Prisarix.Utils;
using Point3d = Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.Interop.WO
{
	[Component(AutoActivate = true)]
	public sealed class WoConnectionDataInterop
	{
		/// <summary>
		/// With LayoutKind.Sequential the fields below are marshalled in declaration order, so each
		/// function pointer's offset depends on every field before it. Reordering, adding or
		/// removing a field moves all later pointers in the block that the native side receives.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct WoConnDataDelegates
		{
			/// <summary>
			/// Every delegate uses Cdecl, the same convention as the DllImport declarations, and
			/// Unicode as its CharSet.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void CopyFromDelegate(IntPtr thisObjPtr, IntPtr copyFromPtr);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int AddConnectionPointDelegate(IntPtr addr, Point3d.Point3d pos, ConnectionType type, int idUser,
				int linkLimit);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void RemConnectionPointDelegate(IntPtr addr, int cpInd);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void GetConnPointListDelegate(IntPtr addr, InteropIntArr cpIds, ConnectionType type);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int GetCpIndexByUserIndexDelegate(IntPtr addr, int userInd, ConnectionType type);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int GetCpIndexByPositionDelegate(IntPtr addr, Point3d.Point3d pos, ConnectionType type);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int GetCpIndexByLinkDelegate(IntPtr addr, Link link);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int GetUserIndexByCpIndexDelegate(IntPtr addr, int cpInd);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int GetNewCpUserIndexDelegate(IntPtr addr, ConnectionType cptype);

			/// <summary>
			/// The bool is returned as a single byte (I1) rather than the default four-byte
			/// marshalling for bool.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool IsConnectionPointDelegate(IntPtr addr, int ind);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate Point3d.Point3d GetCpPositionDelegate(IntPtr addr, int ind);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void SetCpPositionDelegate(IntPtr addr, int ind, Point3d.Point3d pos);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void SetCpPositionByWcsDelegate(IntPtr addr, int ind, Point3d.Point3d pos);

			/// <summary>
			/// The managed string returned by the callback is converted to a native wide-character
			/// string by the marshaller, which allocates it with CoTaskMemAlloc, so the native
			/// caller ends up holding that buffer.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			 [return: MarshalAs(UnmanagedType.LPWStr)]
			internal delegate string GetThreadIdDelegate(IntPtr addr, int ind);

			/// <summary>
			/// The thread id arrives wrapped in InteropString and is converted to a managed string
			/// inside the callback.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void SetThreadIdDelegate(IntPtr addr, int ind, InteropString threadId);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void SetCpSegPositionDelegate(IntPtr addr, int ind, int vertexId, double pos);

			/// <summary>
			/// Native code passes pointers to an int and a double, and the callback writes both
			/// values through them.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void GetCpSegPositionDelegate(IntPtr addr, int ind, ref int vertexId, ref double pos);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate int GetCpLimitDelegate(IntPtr addr, int ind);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void SetCpLimitDelegate(IntPtr addr, int ind, int limit);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate ConnectionType GetTypeDelegate(IntPtr addr, int ind);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool AddLinkDelegate(IntPtr addr, int ind, Link link);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool RemLinkDelegate(IntPtr addr, int ind, Link link);

			/// <summary>
			/// Unlike the other array callbacks, the links target is a raw pointer; it is filled
			/// only through WoConnectionInfo_AddLinkToArray.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void GetLinksDelegate(IntPtr addr, int ind, IntPtr woLinks);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void SetTransformMatrixDelegate(IntPtr addr,
				Point3d.Point3d orig, Point3d.Point3d xAxis, Point3d.Point3d yAxis, Point3d.Point3d zAxis);

			/// <summary>
			/// All four points are written back through pointers, with the bool result marshalled
			/// as one byte.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool GetTransformMatrixDelegate(IntPtr addr, ref Point3d.Point3d orig,
				ref Point3d.Point3d xAxis, ref Point3d.Point3d yAxis, ref Point3d.Point3d zAxis);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool IsLinkedDelegate(IntPtr addr, int cpInd);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void CheckEmptyLinksDelegate(IntPtr addr);

			/// <summary>
			/// The bool parameter is received as one byte, matching the I1 marshalling used for
			/// bool returns.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void DoEmptyCpCheckDelegate(IntPtr addr, [MarshalAs(UnmanagedType.I1)] bool doCheck);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void ClearLinksDelegate(IntPtr addr);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void GetNodeIdsDelegate(IntPtr addr, InteropObjectIdArr nodeIds);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool IsModifiedDelegate(IntPtr addr);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void ResetModifiedDelegate(IntPtr addr);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)][return: MarshalAs(UnmanagedType.I1)]
			internal delegate bool IsTrueLoadedDelegate(IntPtr addr);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
			internal delegate void WorkWithNodeRefAsHardPointerDelegate(IntPtr addr,
				[MarshalAs(UnmanagedType.I1)] bool isNodeRefHp);


			[MarshalAs(UnmanagedType.FunctionPtr)] internal CopyFromDelegate CopyFrom;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal AddConnectionPointDelegate AddConnectionPoint;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal RemConnectionPointDelegate RemConnectionPoint;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetConnPointListDelegate GetConnPointList;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetCpIndexByUserIndexDelegate GetCpIndexByUserIndex;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetCpIndexByPositionDelegate GetCpIndexByPosition;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetCpIndexByLinkDelegate GetCpIndexByLink;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetUserIndexByCpIndexDelegate GetUserIndexByCpIndex;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetNewCpUserIndexDelegate GetNewCpUserIndex;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal IsConnectionPointDelegate IsConnectionPoint;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetCpPositionDelegate GetCpPosition;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal SetCpPositionDelegate SetCpPosition;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal SetCpPositionByWcsDelegate SetCpPositionByWcs;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetThreadIdDelegate GetThreadId;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal SetThreadIdDelegate SetThreadId;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal SetCpSegPositionDelegate SetCpSegPosition;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetCpSegPositionDelegate GetCpSegPosition;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetCpLimitDelegate GetCpLimit;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal SetCpLimitDelegate SetCpLimit;
			/// <summary>
			/// The field is named GetConnType while its delegate type is GetTypeDelegate; the
			/// managed method assigned to it is also GetConnType.
			/// </summary>
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetTypeDelegate GetConnType;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal AddLinkDelegate AddLink;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal RemLinkDelegate RemLink;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetLinksDelegate GetLinks;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal SetTransformMatrixDelegate SetTransformMatrix;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetTransformMatrixDelegate GetTransformMatrix;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal IsLinkedDelegate IsLinked;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal CheckEmptyLinksDelegate CheckEmptyLinks;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal DoEmptyCpCheckDelegate DoEmptyCpCheck;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal ClearLinksDelegate ClearLinks;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal GetNodeIdsDelegate GetNodeIds;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal IsModifiedDelegate IsModified;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal ResetModifiedDelegate ResetModified;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal IsTrueLoadedDelegate IsTrueLoaded;
			[MarshalAs(UnmanagedType.FunctionPtr)] internal WorkWithNodeRefAsHardPointerDelegate WorkWithNodeRefAsHardPointer;
		}

		/// <summary>
		/// Holds the delegates passed to native code, so each stays reachable as long as this
		/// instance does; a collected delegate would leave a dangling function pointer on the
		/// native side.
		/// </summary>
		private readonly WoConnDataDelegates _connDelegates;

		/// <summary>
		/// Takes the whole table by value; it is called once per constructed instance.
		/// </summary>
		[DllImport("CwWiseObject.dll",
			CallingConvention = CallingConvention.Cdecl)]
		private static extern void RegisterWoConnectionDataDelegates(WoConnDataDelegates delegates);

		/// <summary>
		/// Appends a single Link to the native array at linksArr; GetLinks calls it once per link.
		/// </summary>
		[DllImport("CwWiseObject.dll",
			CallingConvention = CallingConvention.Cdecl)]
		private static extern void WoConnectionInfo_AddLinkToArray(IntPtr linksArr, Link link);

		/// <summary>
		/// Each method-group assignment creates a delegate bound to this instance. Registration
		/// comes last so that no field is still null, which would reach native code as a null
		/// pointer.
		/// </summary>
		public WoConnectionDataInterop()
		{
			_connDelegates = new WoConnDataDelegates { CopyFrom = CopyFrom,
				AddConnectionPoint = AddConnectionPoint,
				RemConnectionPoint = RemConnectionPoint,
				GetConnPointList = GetConnPointList,
				GetCpIndexByUserIndex = GetCpIndexByUserIndex,
				GetCpIndexByPosition = GetCpIndexByPosition,
				GetCpIndexByLink = GetCpIndexByLink,
				GetUserIndexByCpIndex = GetUserIndexByCpIndex,
				GetNewCpUserIndex = GetNewCpUserIndex,
				IsConnectionPoint = IsConnectionPoint,
				GetCpPosition = GetCpPosition,
				SetCpPosition = SetCpPosition,
				SetCpPositionByWcs = SetCpPositionByWcs,
				GetThreadId = GetThreadId,
				SetThreadId = SetThreadId,
				SetCpSegPosition = SetCpSegPosition,
				GetCpSegPosition = GetCpSegPosition,
				GetCpLimit = GetCpLimit,
				SetCpLimit = SetCpLimit,
				GetConnType = GetConnType,
				AddLink = AddLink,
				RemLink = RemLink,
				GetLinks = GetLinks,
				SetTransformMatrix = SetTransformMatrix,
				GetTransformMatrix = GetTransformMatrix,
				IsLinked = IsLinked,
				CheckEmptyLinks = CheckEmptyLinks,
				DoEmptyCpCheck = DoEmptyCpCheck,
				ClearLinks = ClearLinks,
				GetNodeIds = GetNodeIds,
				IsModified = IsModified,
				ResetModified = ResetModified,
				IsTrueLoaded = IsTrueLoaded,
				WorkWithNodeRefAsHardPointer = WorkWithNodeRefAsHardPointer
			};
			RegisterWoConnectionDataDelegates(_connDelegates);
		}

		private void WorkWithNodeRefAsHardPointer(IntPtr addr, bool isNodeRefHp)
		{
			// Passes the flag straight through; its effect is decided by the controller.
			GetT(addr).WorkWithNodeRefAsHardPointer(isNodeRefHp);
		}

		private bool IsTrueLoaded(IntPtr addr)
		{
			return GetT(addr).IsTrueLoaded();
		}

		private void ResetModified(IntPtr addr)
		{
			// Clears the flag that IsModified reports, by assigning false directly to the
			// controller's IsModified property.
			GetT(addr).IsModified = false;
		}

		private bool IsModified(IntPtr addr)
		{
			return GetT(addr).IsModified;
		}

		private void GetNodeIds(IntPtr addr, InteropObjectIdArr nodeIds)
		{
			// Copies the controller's NodeIds into the interop array supplied by native code.
			nodeIds.PushToRealArr(GetT(addr).NodeIds);
		}

		private void ClearLinks(IntPtr addr)
		{
			GetT(addr).ClearLinks();
		}

		private void DoEmptyCpCheck(IntPtr addr, bool doCheck)
		{
			GetT(addr).DoEmptyCpCheck(doCheck);
		}

		private void CheckEmptyLinks(IntPtr addr)
		{
			GetT(addr).CheckEmptyLinks();
		}

		private bool IsLinked(IntPtr addr, int cpInd)
		{
			return GetT(addr).IsLinked(cpInd);
		}

		private bool GetTransformMatrix(IntPtr addr, ref Point3d.Point3d orig,
			ref Point3d.Point3d xAxis, ref Point3d.Point3d yAxis, ref Point3d.Point3d zAxis)
		{
			// The native side passes ref slots but the controller fills them as out parameters, so
			// it must assign all four points before returning. Its bool result is passed back
			// unchanged.
			return GetT(addr).GetTransformMatrix(out orig, out xAxis, out yAxis, out zAxis);
		}

		private void SetTransformMatrix(IntPtr addr, Point3d.Point3d orig, Point3d.Point3d xAxis,
			Point3d.Point3d yAxis, Point3d.Point3d zAxis)
		{
			GetT(addr).SetTransformMatrix(orig, xAxis, yAxis, zAxis);
		}

		/// <summary>
		/// Copies the links of connection point ind one at a time into the native array. A list of
		/// three links makes three calls to WoConnectionInfo_AddLinkToArray in list order, while an
		/// empty list leaves the array untouched.
		/// </summary>
		private void GetLinks(IntPtr addr, int ind, IntPtr woLinks)
		{
			// The index is passed through without checking, so any range rule is enforced by the
			// controller.
			var links = GetT(addr).GetLinks(ind);
			for (var i = 0; i < links.Count; ++i)
			{
				WoConnectionInfo_AddLinkToArray(woLinks, links[i]);
			}
		}

		private bool RemLink(IntPtr addr, int ind, Link link)
		{
			return GetT(addr).RemLink(ind, link);
		}

		private bool AddLink(IntPtr addr, int ind, Link link)
		{
			return GetT(addr).AddLink(ind, link);
		}

		private ConnectionType GetConnType(IntPtr addr, int ind)
		{
			// Calls the controller's GetType overload that takes an index, not object.GetType.
			return GetT(addr).GetType(ind);
		}

		private void SetCpLimit(IntPtr addr, int ind, int limit)
		{
			GetT(addr).SetCpLimit(ind, limit);
		}

		private int GetCpLimit(IntPtr addr, int ind)
		{
			return GetT(addr).GetCpLimit(ind);
		}

		private void GetCpSegPosition(IntPtr addr, int ind, ref int vertexId, ref double pos)
		{
			// Turns the native ref slots into out arguments, so the controller must set both the
			// vertex id and the position.
			GetT(addr).GetCpSegPosition(ind, out vertexId, out pos);
		}

		private void SetCpSegPosition(IntPtr addr, int ind, int vertexId, double pos)
		{
			// Forwards the vertex id and the double position without conversion.
			GetT(addr).SetCpSegPosition(ind, vertexId, pos);
		}

		private void SetThreadId(IntPtr addr, int ind, InteropString threadId)
		{
			// Converts the InteropString with GetString(false) before forwarding, so the
			// controller only ever sees a managed string.
			GetT(addr).SetThreadId(ind, threadId.GetString(false));
		}

		private string GetThreadId(IntPtr addr, int ind)
		{
			// A null or empty result from the controller is passed to the marshaller as is.
			return GetT(addr).GetThreadId(ind);
		}

		private void SetCpPositionByWcs(IntPtr addr, int ind, Point3d.Point3d pos)
		{
			// Forwards to the controller's by-WCS setter, kept separate from SetCpPosition below.
			GetT(addr).SetCpPositionByWcs(ind, pos);
		}

		private void SetCpPosition(IntPtr addr, int ind, Point3d.Point3d pos)
		{
			GetT(addr).SetCpPosition(ind, pos);
		}

		private Point3d.Point3d GetCpPosition(IntPtr addr, int ind)
		{
			return GetT(addr).GetCpPosition(ind);
		}

		private bool IsConnectionPoint(IntPtr addr, int ind)
		{
			return GetT(addr).IsConnectionPoint(ind);
		}

		private int GetNewCpUserIndex(IntPtr addr, ConnectionType cptype)
		{
			// Returns the new user index chosen by the controller for the given connection type.
			return GetT(addr).GetNewCpUserIndex(cptype);
		}

		private int GetUserIndexByCpIndex(IntPtr addr, int cpInd)
		{
			return GetT(addr).GetUserIndexByCpIndex(cpInd);
		}

		private int GetCpIndexByLink(IntPtr addr, Link link)
		{
			return GetT(addr).GetCpIndexByLink(link);
		}

		private int GetCpIndexByPosition(IntPtr addr, Point3d.Point3d pos, ConnectionType type)
		{
			// Lookup by position is delegated entirely to the controller, including how it matches
			// the point and what it returns when nothing matches.
			return GetT(addr).GetCpIndexByPosition(pos, type);
		}

		private int GetCpIndexByUserIndex(IntPtr addr, int userInd, ConnectionType type)
		{
			return GetT(addr).GetCpIndexByUserIndex(userInd, type);
		}

		private void GetConnPointList(IntPtr addr, InteropIntArr cpIds, ConnectionType type)
		{
			// Fetches the connection point ids of one type and copies them into the native int
			// array with PushToRealArr.
			var list = GetT(addr).GetConnPointList(type);
			cpIds.PushToRealArr(list);
		}

		private void RemConnectionPoint(IntPtr addr, int cpInd)
		{
			// The index is not checked here, so removing an unknown index is left to the
			// controller.
			GetT(addr).RemConnectionPoint(cpInd);
		}

		private int AddConnectionPoint(IntPtr addr, Point3d.Point3d pos, ConnectionType type, int idUser, int linkLimit)
		{
			// Returns the controller's result for the new point, built from the position, type,
			// user id and link limit.
			return GetT(addr).AddConnectionPoint(pos, type, idUser, linkLimit);
		}

		private void CopyFrom(IntPtr thisObjPtr, IntPtr copyFromPtr)
		{
			// Resolves both addresses, so the source must also be registered with
			// ObjectFromAddress; the copy itself is done by the target controller.
			GetT(thisObjPtr).CopyFrom(GetT(copyFromPtr));
		}

		/// <summary>
		/// Every callback resolves its address through here. Nothing is cached, so each call looks
		/// the address up again in ObjectFromAddress.
		/// </summary>
		private IWoConnectionController GetT(IntPtr addPtr)
		{
			return ObjectFromAddress.GetT<IWoConnectionController>(addPtr);
		}
	}
}
