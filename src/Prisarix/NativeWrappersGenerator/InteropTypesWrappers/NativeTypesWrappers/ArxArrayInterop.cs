/*
 * Mirrors a native array header and hands its Data and Size fields to IL emission as FieldInfo.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;

public struct ArxArrayInterop
{
    public IntPtr Data;
    public int Size;
    public int MaxSize;
    public int GrowBy;

    /// <summary>
    /// The lookup is by name, so renaming the field makes this null.
    /// </summary>
    [UsedImplicitly]
    public static FieldInfo DataFieldInfo => typeof(ArxArrayInterop).GetField("Data")!;

    [UsedImplicitly]
    public static FieldInfo SizeFieldInfo => typeof(ArxArrayInterop).GetField("Size")!;
}
