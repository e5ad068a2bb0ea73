/*
 * Emits IL that reads a native string referenced from a field of a generated interop structure
 * held in a local. Only PickUpFieldFromStack emits instructions. It follows the field's str_data
 * pointer and marshals the block there into an ArxStringDataInterop local. It then reads that
 * local's pbuf as a UTF-16 string, which is left on the evaluation stack. PutFieldOnStack and
 * DeleteFieldIfNeed emit nothing, so this field passes nothing in and frees nothing afterwards.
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

/// <summary>
/// Поле с типом ArxString
/// </summary>
internal sealed class ArxStringInternalField : IInternalField
{
#region Конструктор

/// <summary>
/// Конструктор.
/// </summary>
/// <param name="fieldInfo">История создания поля, которое соответствует полю из нативной структуры</param>
internal ArxStringInternalField([NotNull] LightFieldInfo fieldInfo)
{
Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));

     FieldInfo = fieldInfo;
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
* ArxStringInteropData arxStringInteropData = Marshal.PtrToStructure<ArxStringInteropData>(external_interop.ArxStringField.str_data);
* return Marshal.PtrToStringUni(arxStringInteropData.pbuf);
*/

var arxStringDataInterop = ilGenerator.DeclareLocal(typeof(ArxStringDataInterop));

// Ldloca_S carries the local index in one byte, so generatedStructure must be one of the first 256
// locals of the method being generated. The Ldflda chain reaches str_data by address without
// copying the structure.
ilGenerator.Emit(OpCodes.Ldloca_S,        generatedStructure);         // generatedStructure
ilGenerator.Emit(OpCodes.Ldflda,          generatedFieldInfo );        // .ArxStringField
ilGenerator.Emit(OpCodes.Ldflda,          ArxStringInterop.StrDataFieldInfo);       // .str_data
ilGenerator.Emit(OpCodes.Ldobj,           typeof(IntPtr));
var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringDataInterop));
ilGenerator.Emit(OpCodes.Call,            ptrToStructureMethodInfo);
// The marshalled copy is kept in a local because the next step needs its address for Ldflda.
ilGenerator.Stloc(arxStringDataInterop);       // Marshal.PtrToStructure<ArxStringInteropData>(external_interop.ArxStringField.str_data);

ilGenerator.Emit(OpCodes.Ldloca_S,          arxStringDataInterop);         // arxStringInteropData
ilGenerator.Emit(OpCodes.Ldflda,            ArxStringDataInterop.PBufFieldInfo);           // .pbuf
ilGenerator.Emit(OpCodes.Ldobj,             typeof(IntPtr));
// Nothing is stored after this call, so the resulting string stays on the stack as the value this
// method produces. The net stack effect of the whole sequence is one pushed string.
ilGenerator.Emit(OpCodes.Call,              MarshalInfo.PtrToStringUniMethodInfo);  // Marshal.PtrToStringUni(arxStringInteropData.pbuf)
}

/// <inheritdoc cref="IInternalField"/>
public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
{
}
#endregion
}
