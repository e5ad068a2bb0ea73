/*
 * Turns on a layer-visibility flag in the native CwWoEngine.dll whenever an instance is
 * constructed, passing true through a cdecl P/Invoke call that marshals the bool as one byte.
 */
using Prisarix.Utils;
using System.Runtime.InteropServices;

namespace Prisarix.Electrica.AddIn
{
	[Component(AutoActivate = true)]
	public sealed class CwCadLayerManager
	{
		public CwCadLayerManager()
		{
			ICwCadLayerManager_setLayerVisibilityFlag(true);
		}

		[DllImport("CwWoEngine.dll",
			EntryPoint = "ICwCadLayerManager_setLayerVisibilityFlag",
			CallingConvention = CallingConvention.Cdecl)]
		static extern void ICwCadLayerManager_setLayerVisibilityFlag([MarshalAs(UnmanagedType.I1)] bool flag);
	}
}
