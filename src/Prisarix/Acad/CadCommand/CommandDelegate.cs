/*
 * Declares a parameterless void callback that marshals to native code as a cdecl function pointer.
 */
using System.Runtime.InteropServices;

namespace Prisarix.Acad.CadCommand;

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void CommandDelegate();
