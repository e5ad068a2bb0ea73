/*
 * Mirrors a native string as a single pointer to its data block, exposed as FieldInfo for emitted
 * IL.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;

public struct ArxStringInterop
{
    public IntPtr StrData;

    [UsedImplicitly]
    public static FieldInfo StrDataFieldInfo => typeof(ArxStringInterop).GetField("StrData") !;
}
