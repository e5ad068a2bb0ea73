/*
 * Wraps a native object pointer; generated structures use it in place of interface-typed fields.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;

public struct ObjectPtr
{
    public IntPtr Ptr;

    [UsedImplicitly]
    public static FieldInfo PtrFieldInfo => typeof(ObjectPtr).GetField("Ptr") !;
}
