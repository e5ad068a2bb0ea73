/*
 * Mirrors native string data as a reference count, a length and a buffer pointer, and exposes the
 * buffer field for emission.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;

public struct ArxStringDataInterop
{
    public IntPtr RefCount;
    public IntPtr Length;
    public IntPtr PBuf;

    [UsedImplicitly]
    public static FieldInfo PBufFieldInfo => typeof(ArxStringDataInterop).GetField("PBuf") !;
}
