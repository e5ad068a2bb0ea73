/*
 * Emits IL that passes a managed array of blittable elements as a pointer to a native
 * ArxArrayInterop. The array utilities, held in a field of the generated instance, allocate a
 * native array of the same length. Each element is then copied by value into its data buffer,
 * advancing by the marshalled element size. PickUpArgumentFromStackIfNeed deletes that native
 * array through the same utilities and needs the pointer local set by PutArgumentOnStack, so it
 * must be emitted afterwards.
 */
using System;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal sealed class RefBlittableArxArrayArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly Type _elementType;
    private readonly FieldBuilder _arxArrayUtilsField;
    private LocalBuilder? _arxArrayPtr;
    /// <summary>
    /// argumentType is the managed array type, and its element type is resolved here. A type with
    /// no element type, such as a non-array class, fails the guard.
    /// </summary>
    internal RefBlittableArxArrayArgument(int argumentIndex,Type argumentType,FieldBuilder arxArrayUtilsField)
    {
        Guard.ThrowIf.Argument.IsNull(argumentType);
        Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField);
        _argumentIndex=argumentIndex;
        _arxArrayUtilsField=arxArrayUtilsField;
        var elementType=argumentType.GetElementType();
        Guard.ThrowIf.Variable.IsNull(elementType);
        _elementType=elementType;
    }
    // метод должен оставлять один указтатель на стеке (arxArrayInterop)
    public Type ArgumentType => 
        typeof(ArxArrayInterop).MakePointerType();

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        // c holds the marshalled size of one element, computed at run time. It is the stride added
        // to the data pointer after each copy.
        var c=ilGenerator.DeclareLocal(typeof(int));
            ilGenerator.Emit(OpCodes.Ldtoken, _elementType);
            ilGenerator.Emit(OpCodes.Call,TypeInfo.GetTypeFromHandleMethodInfo);
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
            ilGenerator.Stloc(c);
        _arxArrayPtr=ilGenerator.DeclareLocal(typeof(nint));
        // Argument 0 is the generated method's this. Its field holds the array utilities, which
        // allocate the native array with the managed array's length.
        ilGenerator.LdArg(0);
        ilGenerator.Emit(OpCodes.Ldfld,_arxArrayUtilsField);
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Emit(OpCodes.Ldlen);
        ilGenerator.Emit(OpCodes.Call,ArxArrayUtils.CreateArrayInstanceMethodInfo);
        ilGenerator.Stloc(_arxArrayPtr); 
        // сконвертируем структуру по указателю в структуру ArxArrayInterop
        var method=MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(new Type[]{typeof(ArxArrayInterop)});
        var arxArrayInteropStruct=ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
        var dataIntPtrField=ilGenerator.DeclareLocal(typeof(nint));
        ilGenerator.Ldloc(_arxArrayPtr);
        // The struct is read as a copy only to obtain its data pointer; nothing is written back
        // through the copy.
        ilGenerator.Emit(OpCodes.Call,method);
        ilGenerator.Stloc(arxArrayInteropStruct);
        // получим значение поля data как IntPtr
        ilGenerator.Emit(OpCodes.Ldloca_S,arxArrayInteropStruct);
        ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
        ilGenerator.Stloc(dataIntPtrField);
        // создем второй указатель и проиниализируем его значением dataIntPtrField
        var dataPtr=ilGenerator.DeclareLocal(typeof(nint));
        ilGenerator.Ldloc(dataIntPtrField);
        ilGenerator.Stloc(dataPtr);
        // добавим вторую цикл, который пройдется по всем элементам заначениям массива и положит их в
        // в структуру ArxArrayInterop по указателю dataPtr
        var bytesNumber=ilGenerator.DeclareLocal(typeof(int));
        // The local declared as bytesNumber is used as the element index i.
        var i=bytesNumber;
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ilGenerator.Stloc(i);
        var forCheck=ilGenerator.DefineLabel();
        // The first pass jumps straight to the bound check, so the increment at forLabel runs only
        // from the second iteration onward. An empty array writes nothing.
        ilGenerator.Emit(OpCodes.Br,forCheck);
        var forLabel=ilGenerator.DefineLabel();
        ilGenerator.MarkLabel(forLabel);

        // увеличиваем на единицу
        ilGenerator.Ldloc(i);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Add);
        ilGenerator.Stloc(i);
        ilGenerator.MarkLabel(forCheck);
        // проверяем неравно ли оно количеству 
        var forEndLabel=ilGenerator.DefineLabel();
        ilGenerator.Ldloc(i);
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Emit(OpCodes.Ldlen);// получим число элементов в массиве ссылочного типа
        // Exits once i reaches the length. With three 4-byte ints, copies go to data, data+4 and
        // data+8, then i becomes 3 and the loop ends.
        ilGenerator.Emit(OpCodes.Bge,forEndLabel);
        // вызываем метод копирования сырой памяти (Marshal.StructureToPtr b, dataPtr) диманически
        var structureToPtr=MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(new[]{_elementType});
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Ldloc(i);
        // Loads element i by value so it can be handed to the generic structure-to-pointer copy.
        ilGenerator.Emit(OpCodes.Ldelema, _elementType);
        ilGenerator.Emit(OpCodes.Ldobj, _elementType);
        ilGenerator.Ldloc(dataPtr);
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ilGenerator.Emit(OpCodes.Call, structureToPtr);
        ilGenerator.Ldloc(dataPtr);
        ilGenerator.Ldloc(c);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
        ilGenerator.Stloc(dataPtr);
        
        ilGenerator.Emit(OpCodes.Br,forLabel);
        ilGenerator.MarkLabel(forEndLabel);

        // The pointer returned by the utilities, not the temporary struct copy, is left as the
        // argument.
        ilGenerator.Ldloc(_arxArrayPtr);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Field.IsNull(_arxArrayPtr);
        ilGenerator.LdArg(0);
        ilGenerator.Emit(OpCodes.Ldfld,_arxArrayUtilsField);
        ilGenerator.Ldloc(_arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call,ArxArrayUtils.DeleteArrayInstanceMethodInfo);
    }
}
