/*
 * Adds menu item records one by one to a native array through a Cdecl entry point in
 * CwCenterCore.dll; the wrapper only holds the array handle and neither creates nor frees it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Prisarix.Acad.Quad_commands
{
	public sealed class QuadMenuItemArrayWrapper
	{
		private readonly IntPtr _array;

		[DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern void AddToQuadMenuItemArray(IntPtr arr, QuadMenuItemDto dto);

		public QuadMenuItemArrayWrapper(IntPtr array)
		{
			_array = array;
		}

		public void AddRange(IEnumerable<QuadMenuItemDto> dtos)
		{
			Guard.ThrowIf.Argument.IsNull(dtos, nameof(dtos));

			// Items are appended in enumeration order.
			foreach (QuadMenuItemDto dto in dtos)
			{
				AddToQuadMenuItemArray(_array, dto);
			}
		}
	}
}
