/*
 * Emits IL that turns a native array descriptor, stored as a field of a generated interop
 * structure, into a managed array left on the evaluation stack. The element type is taken once in
 * the constructor. At generation time PickUpFieldFromStack uses it to pick one of two code shapes:
 * a single Marshal.Copy for primitive elements, or a per-element PtrToStructure loop that steps
 * the native pointer by Marshal.SizeOf of the element. PutFieldOnStack and DeleteFieldIfNeed emit
 * nothing, so no native memory is created or released here.
 */
namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.ArrayOfStructureField;

using Prisarix.NativeWrappersGenerator.Generators;
using NativeTypesWrappers;
using TypesInfo;
using Utils;
using JetBrains.Annotations;
using System;
using System.Reflection;
using System.Reflection.Emit;
using TypeInfo = Prisarix.NativeWrappersGenerator.TypesInfo.TypeInfo;

/// <summary>
/// Поле с типом ArxArrayInterop в обертке аргумента с типом-структурой
/// </summary>
internal sealed class BlittableArxArrayInternalField : IInternalField
{
#region Поля

/// <summary>
/// Holds the element type of the array type passed to the constructor, not that array type itself.
/// </summary>
private readonly Type _fieldType;        // Тип поля

#endregion

#region Конструктор

/// <summary>
/// Конструктор.
/// </summary>
/// <param name="fieldInfo">История создания поля, которое соответствует полю из нативной структуры</param>
/// <param name="fieldType">Тип поля</param>
internal BlittableArxArrayInternalField([NotNull] LightFieldInfo fieldInfo, [NotNull] Type fieldType)
{
Guard.ThrowIf.Argument.IsNull(fieldInfo,  nameof(fieldInfo));
Guard.ThrowIf.Argument.IsNull(fieldType,  nameof(fieldType));

// GetElementType returns null unless fieldType is an array, pointer or by-ref type; for int[] the
// stored element type is int.
var elementType = fieldType.GetElementType();
Guard.ThrowIf.Field.IsNull(elementType, nameof(elementType));

     FieldInfo  = fieldInfo;
    _fieldType  = elementType;
}
#endregion

#region IInternalField Members
/// <inheritdoc cref="IInternalField"/>
public LightFieldInfo FieldInfo { get; }

/// <inheritdoc cref="IInternalField"/>
public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
{
}

/// <inheritdoc cref="IInternalField"/>
public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder generatedStructure)
{
Guard.ThrowIf.Argument.IsNull(ilGenerator,        nameof(ilGenerator));
Guard.ThrowIf.Argument.IsNull(generatedFieldInfo, nameof(generatedFieldInfo));
Guard.ThrowIf.Argument.IsNull(generatedStructure, nameof(generatedStructure));
     
/*
* int intSize   = Marshal.SizeOf(typeof(fieldType));
*/
var intSize = ilGenerator.DeclareLocal(typeof(int));

// Ldtoken plus GetTypeFromHandle builds the runtime Type that the Marshal.SizeOf(Type) overload
// needs. The result is the unmanaged size of one element and serves as the pointer stride in the
// structure loop.
ilGenerator.Emit(OpCodes.Ldtoken,             _fieldType);                      // typeof(fieldType)
ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);           // Type type = typeof(fieldType)
ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);                   // Marshal.SizeOf(type)
ilGenerator.Stloc(intSize);

/*
* IntPtr internalDataPtr   = generatedStructure.fieldName.data;
*/
var internalDataPtr = ilGenerator.DeclareLocal(typeof(IntPtr));

// Ldflda walks by address to the data pointer inside the array descriptor, so the structure local
// is not copied.
ilGenerator.Emit(OpCodes.Ldloca_S,      generatedStructure);
ilGenerator.Emit(OpCodes.Ldflda,        generatedFieldInfo);
ilGenerator.Emit(OpCodes.Ldflda,        ArxArrayInterop.DataFieldInfo);
ilGenerator.Emit(OpCodes.Ldobj,         typeof(IntPtr));
ilGenerator.Stloc(internalDataPtr);      // .fieldName.data;

/*
* fieldType[] fieldName = new fieldType[array_size];
*/
var fieldNameArray = ilGenerator.DeclareLocal(_fieldType.MakeArrayType());

// The element count comes from the descriptor's size field. Newarr throws OverflowException at run
// time if it is negative, and a count of zero gives an empty array.
ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);  // generatedStructure
ilGenerator.Emit(OpCodes.Ldfld,    generatedFieldInfo);  // .fieldName
ilGenerator.Emit(OpCodes.Ldfld,    ArxArrayInterop.SizeFieldInfo);     // .size;
ilGenerator.Emit(OpCodes.Newarr,   _fieldType);                                // = new fieldType[array_size]
ilGenerator.Stloc(fieldNameArray);

// This test runs while generating, so only one of the two branches below is emitted for a given
// element type.
if(_fieldType.IsPrimitive)
{
  /*
  * if(generatedStructure.fieldName.size != 0)
  * {
  *	    Marshal.Copy(IntPtr source, type[] destination, int index, int length);
  *	                    source         =  generatedStructure.fieldName.data;
  *	      type[]        destination    =  fieldName;
  *	        0           index          =  0;
  *	      array_size    length         =  generatedStructure.fieldName.size;
  * }
  */
  var markSkip = ilGenerator.DefineLabel();
  ilGenerator.Emit(OpCodes.Ldloca_S,      generatedStructure);    // generatedStructure
  ilGenerator.Emit(OpCodes.Ldfld,         generatedFieldInfo);    // .fieldName
  ilGenerator.Emit(OpCodes.Ldfld,         ArxArrayInterop.SizeFieldInfo);       // .size
  // With size zero the copy is skipped and the empty array from Newarr becomes the result, so the
  // data pointer is never read.
  ilGenerator.Emit(OpCodes.Brfalse_S,     markSkip);              // if(generatedStructure.fieldName.size == 0) goto skip;

  {
    ilGenerator.Ldloc(internalDataPtr);                        // source        =  generatedStructure.fieldName.data;
    ilGenerator.Ldloc(fieldNameArray);                         // type[]        = fieldName;
    ilGenerator.Emit(OpCodes.Ldc_I4_0);                        // 0             = 0;
    ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);    // generatedStructure
    ilGenerator.Emit(OpCodes.Ldfld,    generatedFieldInfo);    // .fieldName
    ilGenerator.Emit(OpCodes.Ldfld,    ArxArrayInterop.SizeFieldInfo);       // .size
    // The Marshal.Copy overload is chosen by element type to match the destination array already
    // on the stack.
    var copyMethodInfo = MarshalInfo.GetMarshalCopyMethodInfo(_fieldType);
    ilGenerator.Emit(OpCodes.Call, copyMethodInfo);                      // Marshal.Copy(generatedStructure.fieldName.data, fieldName, 0, array_size)
  }

  ilGenerator.MarkLabel(markSkip);
}
else                                                         // if(!fieldType.IsPrimitive)
{
  /*
  * for(int i = 0; i < fieldName.Length; ++i)
  * {
  *   fieldType fieldElement  = (fieldType)Marshal.PtrToStructure<fieldType>(internalDataPtr);
  *   fieldName[i]            = fieldElement;
  *	  internalDataPtr         = native_memory_add(internalDataPtr, intSize)
  * }
  */
  var i = ilGenerator.DeclareLocal(typeof(int));
  ilGenerator.Emit(OpCodes.Ldc_I4_0); ilGenerator.Stloc(i);   // int i = 0;

  var markBegin = ilGenerator.DefineLabel();
  var markCond  = ilGenerator.DefineLabel();
  // Jumping straight to the condition makes the loop run zero times when size is zero. The
  // increment at markBegin is reached only from the end of the body.
  ilGenerator.Emit(OpCodes.Br, markCond);                      // goto condition;

  ilGenerator.MarkLabel(markBegin);
    // ++i;
    ilGenerator.Ldloc(i);
    ilGenerator.Emit(OpCodes.Ldc_I4_1);
    ilGenerator.Emit(OpCodes.Add);
    ilGenerator.Stloc(i);


  ilGenerator.MarkLabel(markCond);
  ilGenerator.Ldloc(i);                                           // if (i >= fieldName.Length) goto body_end;

  ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
  ilGenerator.Emit(OpCodes.Ldfld,    generatedFieldInfo);
  ilGenerator.Emit(OpCodes.Ldfld,    ArxArrayInterop.SizeFieldInfo);
  var markLoopEnd = ilGenerator.DefineLabel();
  // Bge compares as signed integers and exits once i reaches the descriptor's size, which equals
  // the array length set by Newarr.
  ilGenerator.Emit(OpCodes.Bge,      markLoopEnd);

  {
    /*
   * fieldType fieldElement  = (fieldType)Marshal.PtrToStructure<fieldType>(internalDataPtr);
   * fieldName[i]            = fieldElement;
   *	internalDataPtr         = native_memory_add(internalDataPtr, intSize)
   */
    var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(_fieldType);
    var fieldElement = ilGenerator.DeclareLocal(_fieldType);
    ilGenerator.Ldloc(internalDataPtr);
    ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
    ilGenerator.Stloc(fieldElement);

    ilGenerator.Ldloc(fieldNameArray);
    ilGenerator.Ldloc(i);
    // Cpobj copies the marshalled value from the local into the array slot whose address Ldelema
    // pushed.
    ilGenerator.Emit(OpCodes.Ldelema, _fieldType);
    ilGenerator.Emit(OpCodes.Ldloca_S, fieldElement);
    ilGenerator.Emit(OpCodes.Cpobj,   _fieldType);

    ilGenerator.Ldloc(internalDataPtr);
    ilGenerator.Ldloc(intSize);
    // Example: with size 3, an element size of 12 and data at address P, elements are read from P,
    // P+12 and P+24. After that i becomes 3 and the loop exits. This stepping assumes the elements
    // lie contiguously at Marshal.SizeOf stride.
    ilGenerator.Emit(OpCodes.Call,   IntPtrInfo.OpAdditionMethodInfo);
    ilGenerator.Stloc(internalDataPtr);

    ilGenerator.Emit(OpCodes.Br, markBegin);  // goto markBegin
  }

  ilGenerator.MarkLabel(markLoopEnd);
}

// return fieldNameArray;
ilGenerator.Ldloc(fieldNameArray);
}

/// <inheritdoc cref="IInternalField"/>
public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
{
}
#endregion
}
