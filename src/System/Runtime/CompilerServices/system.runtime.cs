/*
 * Declares internal versions of the attribute types that C# nullable reference annotations are
 * recorded with. NullableAttribute holds flag bytes for annotated positions, and
 * NullableContextAttribute holds one default flag for a type or method.
 */
#pragma warning disable
namespace System.Runtime.CompilerServices;
#nullable enable
[AttributeUsageAttribute((AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter), AllowMultiple = false, Inherited = false)]
internal sealed class NullableAttribute : Attribute
{
    public readonly byte[] NullableFlags;

    public NullableAttribute(byte flag)
    {
        // The single-byte constructor wraps the flag in a one-element array.
        NullableFlags = new byte[ 1 ]{ flag };
    }

    public NullableAttribute(byte[ ] flags)
    {
        // Keeps the given array itself rather than a copy.
        NullableFlags = flags;
    }
}

[AttributeUsageAttribute((AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate), AllowMultiple = false, Inherited = false)]
internal sealed class NullableContextAttribute : Attribute
{
    public readonly byte Flag;

    public NullableContextAttribute(byte flag)
    {
        Flag = flag;
    }
}
#pragma warning restore
