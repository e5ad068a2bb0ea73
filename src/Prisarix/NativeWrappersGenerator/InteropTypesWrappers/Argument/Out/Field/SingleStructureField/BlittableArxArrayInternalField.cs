/*
 * Emits IL for a native array field of a generated interop structure, in both directions.
 * PutFieldOnStack calls CreateArrayInstance on the utilities object held in a field of the
 * generated class. It keeps the returned pointer in a local recorded in _arxArrayPtr and pushes a
 * marshalled copy of the descriptor. PickUpFieldFromStack later turns the returned descriptor into
 * a managed array left on the stack. DeleteFieldIfNeed releases the native array through the
 * stored pointer, so all three must target one ILGenerator, with PutFieldOnStack emitted before
 * DeleteFieldIfNeed.
 */
namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.SingleStructureField;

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
/// Set by PutFieldOnStack and read by DeleteFieldIfNeed. It is a local of the method being
/// generated, so it has meaning only within that method's ILGenerator. Each PutFieldOnStack call
/// replaces it.
/// </summary>
private          LocalBuilder?  _arxArrayPtr;               // Указатель на массив из native-памяти
/// <summary>
/// Holds the element type, not the array type passed to the constructor.
/// </summary>
private readonly Type           _fieldType;                 // Тип поля
/// <summary>
/// A field of the type being generated; the emitted code loads it from argument 0 before each
/// utility call.
/// </summary>
private readonly FieldBuilder   _arxArrayUtilsField;        // Класс который работает с ArxArrayInterop нативного dll

#endregion

#region Конструктор

      /// <summary>
      /// Конструктор.
      /// </summary>
      /// <param name="fieldInfo">История создания поля, которое соответствует полю из нативной структуры</param>
      /// <param name="fieldType">Тип поля</param>
      /// <param name="arxArrayUtilsField">Класс который работает с ArxArrayInterop нативного dll</param>
internal BlittableArxArrayInternalField([NotNull] LightFieldInfo fieldInfo, [NotNull] Type fieldType, [NotNull] FieldBuilder arxArrayUtilsField)
{
Guard.ThrowIf.Argument.IsNull(fieldInfo,         nameof(fieldInfo));
Guard.ThrowIf.Argument.IsNull(fieldType,         nameof(fieldType));
Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField, nameof(arxArrayUtilsField));
     
// fieldType must be an array, pointer or by-ref type, since GetElementType returns null otherwise;
// for double[] the stored type is double.
var elementType = fieldType.GetElementType();
Guard.ThrowIf.Field.IsNull(elementType, nameof(elementType));

     FieldInfo          = fieldInfo;
     _fieldType          = elementType;
     _arxArrayUtilsField = arxArrayUtilsField;
}
#endregion

#region IInternalField Members
/// <inheritdoc cref="IInternalField"/>
public LightFieldInfo FieldInfo { get; }

/// <inheritdoc cref="IInternalField"/>
public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
{
    Guard.ThrowIf.Argument.IsNull(ilGenerator,       nameof(ilGenerator));
    Guard.ThrowIf.Argument.IsNull(originalFieldInfo, nameof(originalFieldInfo));

    // The local is declared here rather than in the constructor because a LocalBuilder belongs to
    // one ILGenerator.
    _arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr)); // IntPtr arxArrayPtr = IntPtr.Zero;

    // arxArrayPtr = _arxArrayUtilsField.CreateArrayInstance(0);
    ilGenerator.LdArg(0);
    // Argument 0 must be the object that owns _arxArrayUtilsField, such as this in an instance
    // method, for Ldfld to load the utilities object.
    ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
    ilGenerator.Emit(OpCodes.Ldc_I4_0);
    ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
    // The pointer is stored before use so that the same value can be released later in
    // DeleteFieldIfNeed.
    ilGenerator.Stloc(_arxArrayPtr);

              // return Marshal.PtrToStructure<ArxArrayInterop>(ptr); // ArxArrayInterop, заполненная значениями по умолчанию
    ilGenerator.Ldloc(_arxArrayPtr);
    var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxArrayInterop));
    // The marshalled ArxArrayInterop copy stays on the stack as the value this method contributes.
    // The native block itself is still reached through _arxArrayPtr.
    ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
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

// Marshal.SizeOf(Type) needs a runtime Type, which Ldtoken and GetTypeFromHandle build from the
// element type. The result is the stride of the structure loop.
ilGenerator.Emit(OpCodes.Ldtoken,             _fieldType);                      // typeof(fieldType)
ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);           // Type type = typeof(fieldType)
ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);                   // Marshal.SizeOf(type)
ilGenerator.Stloc(intSize);

/*
* IntPtr internalDataPtr   = generatedStructure.fieldName.data;
*/
var internalDataPtr = ilGenerator.DeclareLocal(typeof(IntPtr));

// The data pointer is read by address through the descriptor field, without copying the structure
// local.
ilGenerator.Emit(OpCodes.Ldloca_S,      generatedStructure);
ilGenerator.Emit(OpCodes.Ldflda,        generatedFieldInfo);
ilGenerator.Emit(OpCodes.Ldflda,        ArxArrayInterop.DataFieldInfo);
ilGenerator.Emit(OpCodes.Ldobj,         typeof(IntPtr));
ilGenerator.Stloc(internalDataPtr);      // .fieldName.data;

/*
* fieldType[] fieldName = new fieldType[array_size];
*/
var fieldNameArray = ilGenerator.DeclareLocal(_fieldType.MakeArrayType());

ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);  // generatedStructure
ilGenerator.Emit(OpCodes.Ldfld,    generatedFieldInfo);  // .fieldName
ilGenerator.Emit(OpCodes.Ldfld,    ArxArrayInterop.SizeFieldInfo);     // .size;
// Newarr sizes the managed array from the descriptor's size field; a negative size raises
// OverflowException at run time.
ilGenerator.Emit(OpCodes.Newarr,   _fieldType);                                // = new fieldType[array_size]
ilGenerator.Stloc(fieldNameArray);

// Decided while generating: primitive element types get one bulk copy and others get the
// per-element loop. Only the chosen branch is emitted.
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
  // A zero size skips the copy, leaving the empty array as the result.
  ilGenerator.Emit(OpCodes.Brfalse_S,     markSkip);              // if(generatedStructure.fieldName.size == 0) goto skip;

  {
    ilGenerator.Ldloc(internalDataPtr);                        // source        =  generatedStructure.fieldName.data;
    ilGenerator.Ldloc(fieldNameArray);                         // type[]        = fieldName;
    ilGenerator.Emit(OpCodes.Ldc_I4_0);                        // 0             = 0;
    ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);    // generatedStructure
    ilGenerator.Emit(OpCodes.Ldfld,    generatedFieldInfo);    // .fieldName
    ilGenerator.Emit(OpCodes.Ldfld,    ArxArrayInterop.SizeFieldInfo);       // .size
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
  // Entering at the condition means the body never runs when size is zero.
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
  // The bound is re-read from the descriptor on every pass and compared as a signed value by Bge.
  // It equals the array length set by Newarr.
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
    ilGenerator.Emit(OpCodes.Ldelema, _fieldType);
    ilGenerator.Emit(OpCodes.Ldloca_S, fieldElement);
    // Ldelema gives the slot address and Cpobj copies the marshalled element into it.
    ilGenerator.Emit(OpCodes.Cpobj,   _fieldType);

    ilGenerator.Ldloc(internalDataPtr);
    ilGenerator.Ldloc(intSize);
    // The pointer advances by intSize per element. For size 2, element size 8 and data at P, reads
    // happen at P and P+8, then i reaches 2 and control leaves the loop.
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
    Guard.ThrowIf.Argument.IsNull(ilGenerator,       nameof(ilGenerator));
    Guard.ThrowIf.Argument.IsNull(generatedFieldInfo, nameof(generatedFieldInfo));
     Guard.ThrowIf.Argument.IsNull(internalStructure,  nameof(internalStructure));
    // This check depends on PutFieldOnStack having run on this instance first, since that is where
    // _arxArrayPtr is assigned.
    Guard.ThrowIf.Field.IsNull(_arxArrayPtr, nameof(_arxArrayPtr));

    // _arxArrayUtilsField.DeleteArrayInstance(_arxArrayPtr);
    ilGenerator.LdArg(0);
    ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
    ilGenerator.Ldloc(_arxArrayPtr);
    // The released pointer is the one stored by PutFieldOnStack, loaded from the same local.
    ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
}
#endregion
}
