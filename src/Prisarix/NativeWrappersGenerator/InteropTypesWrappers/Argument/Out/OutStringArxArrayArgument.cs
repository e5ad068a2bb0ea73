/*
 * Marshals an out string-array argument through a native ArxArray. Before the call, the emitted IL
 * creates an array instance through a utilities object kept in a field of the wrapper and passes
 * its pointer. After the call, it reads the array header and allocates a managed array of the
 * reported size, storing it into the out argument. It then fills the array by converting each
 * native ArxString element's buffer to a managed string, and finally deletes the native array.
 * PutArgumentOnStack must be emitted first, because the pick-up step needs the pointer local it
 * declares.
 */
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using System;
using System.Reflection.Emit;
using OpCodes = System.Reflection.Emit.OpCodes;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;

internal sealed class OutStringArxArrayArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly Type _elementType;
    private readonly FieldBuilder _arxArrayUtilsField;
    /// <summary>
    /// Set by PutArgumentOnStack; the pick-up step reads it twice, once to read the array and once
    /// to delete it.
    /// </summary>
    private LocalBuilder? _arxArrayPtr;

    public OutStringArxArrayArgument(int argumentIndex, Type argumentType, FieldBuilder arxArrayUtilsField)
    {
        Guard.ThrowIf.Argument.IsNull(argumentType);
        Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField);

        // This element type becomes the element type of the managed array created after the call;
        // a type without one makes the guard throw.
        Type? elementType = argumentType.GetElementType();
        Guard.ThrowIf.Variable.IsNull(elementType);

        this._argumentIndex = argumentIndex;
        this._arxArrayUtilsField = arxArrayUtilsField;
        this._elementType = elementType;
    }

    /// <summary>
    /// The native function receives a pointer to the array structure, not the managed array.
    /// </summary>
    public Type ArgumentType => typeof(ArxArrayInterop).MakePointerType();

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);

        this._arxArrayPtr = ilGenerator.DeclareLocal(typeof(nint));

        // Argument 0 is used as the wrapper instance that owns the utilities field, so the
        // generated method has to be an instance method.
        ILCodeHelper.LdArg(ilGenerator, 0); //[this]
        ilGenerator.Emit(OpCodes.Ldfld, this._arxArrayUtilsField); //[arxArrayUtils]
        // The size passed here is 0; the size used after the call comes from the structure read
        // back, not from this value.
        ilGenerator.Emit(OpCodes.Ldc_I4_0); //[arxArrayUtils, size]
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo); //[result]
        ILCodeHelper.Stloc(ilGenerator, this._arxArrayPtr);

        ILCodeHelper.Ldloc(ilGenerator, this._arxArrayPtr); //[result]
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Field.IsNull(this._arxArrayPtr);

        // Holds the marshalled size of ArxStringInterop, which serves as the byte stride between
        // consecutive native elements.
        LocalBuilder arxArrayInteropSize = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldtoken, typeof(ArxStringInterop));
        ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo); //[size]
        ILCodeHelper.Stloc(ilGenerator, arxArrayInteropSize);

        LocalBuilder arxArray = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));

        System.Reflection.MethodInfo ptrToStructureT = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxArrayInterop));

        ILCodeHelper.Ldloc(ilGenerator, this._arxArrayPtr); //[arxArrayPtr]
        ilGenerator.Emit(OpCodes.Call, ptrToStructureT); //[arxArray]
        ILCodeHelper.Stloc(ilGenerator, arxArray);

        // Cursor over the native elements; it starts at the array's Data pointer and moves forward
        // once per iteration.
        LocalBuilder arxArrayDataPtr = ilGenerator.DeclareLocal(typeof(nint));

        ilGenerator.Emit(OpCodes.Ldloca_S, arxArray); //[arxArray&]
        ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo); //[arxArray.Data&]
        ilGenerator.Emit(OpCodes.Ldobj, typeof(nint)); //[arxArray.Data]
        ILCodeHelper.Stloc(ilGenerator, arxArrayDataPtr);


        // The out argument is a managed pointer, and Stind_Ref stores the new array through it, so
        // the loop later reaches that array with Ldind_Ref.
        ILCodeHelper.LdArg(ilGenerator, this._argumentIndex); //[result]

        ilGenerator.Emit(OpCodes.Ldloca_S, arxArray); //[arxArray&]
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo); //[arxArray.Size]

        ilGenerator.Emit(OpCodes.Newarr, this._elementType); //[result, Array]

        ilGenerator.Emit(OpCodes.Stind_Ref); //result[]

        LocalBuilder i = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldc_I4_0); //[0]
        ILCodeHelper.Stloc(ilGenerator, i); //[]
        Label loop = ilGenerator.DefineLabel();
        // Jumping to the condition first means a Size of 0 skips the body and leaves an empty
        // array.
        ilGenerator.Emit(OpCodes.Br, loop);

        Label loopStep = ilGenerator.DefineLabel();
        ilGenerator.MarkLabel(loopStep); //loopStep:

        ILCodeHelper.Ldloc(ilGenerator, i); //[i]
        ilGenerator.Emit(OpCodes.Ldc_I4_1); //[i, 1]
        ilGenerator.Emit(OpCodes.Add); //[i + 1]
        ILCodeHelper.Stloc(ilGenerator, i); //[]

        ilGenerator.MarkLabel(loop); //loop

        ILCodeHelper.Ldloc(ilGenerator, i); //[i]
        ilGenerator.Emit(OpCodes.Ldloca_S, arxArray); //[i, arxArray&]
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo); //[i, arxArray.Size]
        Label loopEnd = ilGenerator.DefineLabel();
        // Exits once i reaches Size; with Size 3 the body runs for i = 0, 1 and 2.
        ilGenerator.Emit(OpCodes.Bge, loopEnd); //[]

        //create ArxString struct from temporary native array
        LocalBuilder arxString = ilGenerator.DeclareLocal(typeof(ArxStringInterop)); // ArxStringInterop
        // DeclareLocal runs at generation time, so these locals exist once and are overwritten on
        // every iteration.
        System.Reflection.MethodInfo ptrToStructureArxString = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));
        ILCodeHelper.Ldloc(ilGenerator, arxArrayDataPtr); //[arxArrayDataPtr]
        ilGenerator.Emit(OpCodes.Call, ptrToStructureArxString); //[ArxString]
        ILCodeHelper.Stloc(ilGenerator, arxString); //[]

        //get ArxBufferString from native ArxString 
        LocalBuilder arxStringStrData = ilGenerator.DeclareLocal(typeof(ArxStringDataInterop)); //sd
        System.Reflection.MethodInfo ptrToStructureArxStringData = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringDataInterop));
        ilGenerator.Emit(OpCodes.Ldloca_S, arxString); //[arxString&]
        // Each element holds a pointer to its string data rather than the characters, so two reads
        // are needed to reach the buffer.
        ilGenerator.Emit(OpCodes.Ldflda, ArxStringInterop.StrDataFieldInfo); //[Sd&]
        ilGenerator.Emit(OpCodes.Ldobj, typeof(nint)); //[Sd]
        ilGenerator.Emit(OpCodes.Call, ptrToStructureArxStringData); //[ArxStringData]
        ILCodeHelper.Stloc(ilGenerator, arxStringStrData); //[]

        //add managed string to array
        ILCodeHelper.LdArg(ilGenerator, this._argumentIndex); //[result]
        ilGenerator.Emit(OpCodes.Ldind_Ref); //[result.Value]
        ILCodeHelper.Ldloc(ilGenerator, i); //[result.Value, i]
        ilGenerator.Emit(OpCodes.Ldloca_S, arxStringStrData); //[result, i, sd&]
        ilGenerator.Emit(OpCodes.Ldflda, ArxStringDataInterop.PBufFieldInfo); //[result, i, sd.PBuf&]
        ilGenerator.Emit(OpCodes.Ldobj, typeof(nint)); //[result, i, sd.PBuf]
        // The buffer is copied into a new managed string, so the result stays usable after the
        // native array is deleted below.
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo); //[result, i, str]
        ilGenerator.Emit(OpCodes.Stelem_Ref); //[result[i]]

        //move to next arxString element (arxString = arxString + 1)
        ILCodeHelper.Ldloc(ilGenerator, arxArrayDataPtr); //[arr]
        ILCodeHelper.Ldloc(ilGenerator, arxArrayInteropSize); //[arr, arxString.Size]
        // Moves the cursor forward by one element. For example, with a stride of 8 and Data at
        // 1000, the elements are read at 1000, 1008 and 1016.
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo); //[arr + 1]
        ILCodeHelper.Stloc(ilGenerator, arxArrayDataPtr); //[arr]

        ilGenerator.Emit(OpCodes.Br, loopStep); //[]

        ilGenerator.MarkLabel(loopEnd); //loopEnd

        // The native array is deleted only after every element has been copied, because the
        // strings are read from its memory.
        ILCodeHelper.LdArg(ilGenerator, 0); //[this]
        ilGenerator.Emit(OpCodes.Ldfld, this._arxArrayUtilsField); //[arxArrayUtils]

        ILCodeHelper.Ldloc(ilGenerator, this._arxArrayPtr); //[arxArrayUtils, ptr]
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
    }
}
