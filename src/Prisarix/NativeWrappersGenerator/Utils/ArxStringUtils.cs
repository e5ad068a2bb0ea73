/*
 * Declares five cdecl P/Invoke entry points into a native DLL, passing and returning native-sized
 * values as nint. Each entry point is also exposed as a MethodInfo, so generated IL can call the
 * static extern directly. Each entry-point name equals its C# method name, and
 * GetNotNullMethodInfo finds the method by that name, throwing if it is missing.
 */
using System.Reflection;
using System.Runtime.InteropServices;

namespace Prisarix.NativeWrappersGenerator.Utils
{
  public sealed class ArxStringUtils : IArxStringUtils
  {
    #region ExternalMethods

    /// <summary>
    /// DllImport resolves the DLL and entry point on the first call, so a missing library or export
    /// surfaces then, not when this class loads.
    /// </summary>
    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "getArxStringInstance")]
    public static extern nint getArxStringInstance();

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "deleteArxStringInstance")]
    public static extern void deleteArxStringInstance(nint instance);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "getArxStringBuffer")]
    public static extern nint getArxStringBuffer(nint instance);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "getArxStringDataInstance")]
    public static extern nint getArxStringDataInstance(nint value);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "deleteArxStringDataInstance")]
    public static extern void deleteArxStringDataInstance(nint value);

    #endregion

    #region ReflectionHelpers

      /// <summary>
      /// Each property repeats its lookup on every read; these are instance properties, unlike the
      /// static helpers of ArxArrayUtils.
      /// </summary>
      public MethodInfo GetArxStringInstanceMethodInfo => typeof(ArxStringUtils).GetNotNullMethodInfo(nameof(getArxStringInstance));

      public MethodInfo GetArxStringBufferMethodInfo => typeof(ArxStringUtils).GetNotNullMethodInfo(nameof(getArxStringBuffer));

      public MethodInfo DeleteArxStringInstanceMethodInfo => typeof(ArxStringUtils).GetNotNullMethodInfo(nameof(deleteArxStringInstance));

      public MethodInfo GetArxStringDataInstanceMethodInfo => typeof(ArxStringUtils).GetNotNullMethodInfo(nameof(getArxStringDataInstance));

      public MethodInfo DeleteArxStringDataInstanceMethodInfo => typeof(ArxStringUtils).GetNotNullMethodInfo(nameof(deleteArxStringDataInstance));

    #endregion

  }
}
