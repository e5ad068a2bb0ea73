/*
 * Emits IL that passes a managed string argument by pointer as an ArxStringInterop. The string is
 * copied to unmanaged UTF-16 memory and turned into a string-data instance through the string
 * utilities. That instance is stored in the struct's StrData field, and the struct's address is
 * pushed. PutArgumentOnStack must be emitted before PickUpArgumentFromStackIfNeed, because the
 * cleanup deletes the data instance and frees the unmanaged copy using locals recorded by the
 * first call.
 */
using System;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal  sealed class RefArxStringArgument:IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly IArxStringUtils _arxStringUtils;
    /// <summary>
    /// Set by PutArgumentOnStack; holds the native string-data handle that the cleanup deletes.
    /// </summary>
    private LocalBuilder? _stringDataInstance;
    /// <summary>
    /// Holds the unmanaged copy of the string so it can be freed after the call.
    /// </summary>
    private LocalBuilder? _unmanagedString;
    internal RefArxStringArgument
    (
        int argumentIndex,
        IArxStringUtils arxStringUtils
    )
    {
        Guard.ThrowIf.Argument.IsNull(arxStringUtils);
        _argumentIndex=argumentIndex;
        _arxStringUtils = arxStringUtils;
    }

    public Type ArgumentType => 
        typeof(ArxStringInterop).MakePointerType();

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        var arxStringInterop=CreateArxStringInterop(ilGenerator);
        _stringDataInstance=CreateArxStringDataInstance(ilGenerator);
        SetStrDataField(ilGenerator,arxStringInterop);
        PutAddressOnStack(ilGenerator,arxStringInterop);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        DeleteArxStringDataInstance(ilGenerator);
    }

    private void DeleteArxStringDataInstance(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Field.IsNull(_stringDataInstance);
        ilGenerator.Ldloc(_stringDataInstance);
        ilGenerator.Emit(OpCodes.Call,_arxStringUtils.DeleteArxStringDataInstanceMethodInfo);
        // The buffer is freed only after the data instance is deleted, since that instance was
        // created from this buffer.
        ilGenerator.Ldloc(_unmanagedString!);
        ilGenerator.Emit(OpCodes.Call,MarshalInfo.FreeHGlobalMethodInfo);
    }

    private static void PutAddressOnStack(ILGenerator ilGenerator,LocalBuilder arxStringInterop)
    {
        ilGenerator.Emit(OpCodes.Ldloca_S,arxStringInterop);
        // Converts the managed local address to a native int so it matches the pointer type in
        // ArgumentType.
        ilGenerator.Emit(OpCodes.Conv_I);
    }

    private void SetStrDataField(ILGenerator ilGenerator,LocalBuilder arxStringInterop)
    {
        Guard.ThrowIf.Field.IsNull(_stringDataInstance);
        ilGenerator.Emit(OpCodes.Ldloca_S,arxStringInterop);
        ilGenerator.Ldloc(_stringDataInstance);
        ilGenerator.Emit(OpCodes.Stfld,ArxStringInterop.StrDataFieldInfo);  
    }

    private LocalBuilder CreateArxStringDataInstance(ILGenerator ilGenerator)
    {
        var str=ilGenerator.DeclareLocal(typeof(nint));
        _unmanagedString=ilGenerator.DeclareLocal(typeof(nint));
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Emit(OpCodes.Call,MarshalInfo.StringToHGlobalUniMethodInfo);
        // Dup keeps a second copy of the unmanaged pointer. One copy is stored for freeing later,
        // and the other is consumed by the data-instance call.
        ilGenerator.Emit(OpCodes.Dup);
        ilGenerator.Stloc(_unmanagedString);
        ilGenerator.Emit(OpCodes.Call,_arxStringUtils.GetArxStringDataInstanceMethodInfo);
        ilGenerator.Stloc(str);     
        return str;
    }

    private static LocalBuilder CreateArxStringInterop(ILGenerator ilGenerator)
    {
        var arxStringInterop=ilGenerator.DeclareLocal(typeof(ArxStringInterop));
        ilGenerator.Emit(OpCodes.Ldloca_S,arxStringInterop);
        // Zero-initializes the struct so fields other than StrData start at their default values.
        ilGenerator.Emit(OpCodes.Initobj,typeof(ArxStringInterop));
        return arxStringInterop;
    }
}
