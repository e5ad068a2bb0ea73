/*
 * Binds two exports of a native library, one taking an int size and returning a pointer and one
 * taking that kind of pointer, and exposes them as instance methods. The constructor loads the
 * library, resolves both exports by name and wraps each as a cdecl delegate, so an object exists
 * only after all three lookups succeed. The static reflection helpers let generated IL construct
 * an instance with newobj from three strings and call its two methods.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Prisarix.Utils;

namespace Prisarix.NativeWrappersGenerator.Utils
{
  public sealed class ArxArrayUtils
  {
    private readonly CreateArrayInstanceDelegate _createArrayInstanceDelegate;
    private readonly DeleteArrayInstanceDelegate _deleteArrayInstanceDelegate;

    public ArxArrayUtils(string libraryName, string creatingMethodName, string deletingMethodName)
    {
      Guard.ThrowIf.Argument.IsNull(libraryName, nameof(libraryName));
      Guard.ThrowIf.Argument.IsNull(creatingMethodName, nameof(creatingMethodName));
      Guard.ThrowIf.Argument.IsNull(deletingMethodName, nameof(deletingMethodName));

      // A zero library handle or export address means that lookup failed, and it is reported as an
      // ArgumentException naming the missing library or function.
      var libraryPtr = NativeMethods.LoadLibrary(libraryName);
      if (libraryPtr == IntPtr.Zero)
      {
        throw new ArgumentException("Can't find library: " + libraryName);
      }

      var methodPtr = NativeMethods.GetProcAddress(libraryPtr, creatingMethodName);
      if (methodPtr == IntPtr.Zero)
      {
        throw new ArgumentException("Can't find func " + creatingMethodName);
      }

      _createArrayInstanceDelegate = Marshal.GetDelegateForFunctionPointer<CreateArrayInstanceDelegate>(methodPtr);

      methodPtr = NativeMethods.GetProcAddress(libraryPtr, deletingMethodName);
      if (methodPtr == IntPtr.Zero)
      {
        throw new ArgumentException("Can't find func " + deletingMethodName);
      }

      _deleteArrayInstanceDelegate = Marshal.GetDelegateForFunctionPointer<DeleteArrayInstanceDelegate>(methodPtr);
    }

    public IntPtr CreateArrayInstance(int size)
    {
      return _createArrayInstanceDelegate(size);
    }

    public void DeleteArrayInstance(IntPtr instance)
    {
      _deleteArrayInstanceDelegate(instance);
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate IntPtr CreateArrayInstanceDelegate(int size);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void DeleteArrayInstanceDelegate(IntPtr arrayInstance);
  
    #region ReflectionHelpers
      public static MethodInfo CreateArrayInstanceMethodInfo => typeof(ArxArrayUtils).GetNotNullMethodInfo(nameof(CreateArrayInstance));

      public static MethodInfo DeleteArrayInstanceMethodInfo => typeof(ArxArrayUtils).GetNotNullMethodInfo(nameof(DeleteArrayInstance));

      /// <summary>
      /// Matches the public (string, string, string) constructor that NativeInstance emits newobj
      /// against.
      /// </summary>
      public static ConstructorInfo ConstructorInfo => typeof(ArxArrayUtils).GetConstructor(new[]{ typeof(string), typeof(string), typeof(string) });
    #endregion
  }
}
