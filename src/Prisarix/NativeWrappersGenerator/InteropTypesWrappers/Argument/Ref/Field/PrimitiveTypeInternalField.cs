/*
 * Passes a field's value through unchanged: the emitted IL reads the field from the element and
 * pushes it, and no cleanup is emitted.
 */
using System.Reflection;
using System.Reflection.Emit;
using Guard;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
	internal sealed class PrimitiveTypeInternalField : IInternalField
	{
		internal PrimitiveTypeInternalField(LightFieldInfo fieldInfo)
		{
			Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));
			
			FieldInfo = fieldInfo;
		}
		
		public LightFieldInfo FieldInfo { get; }
		
		public void PutFieldOnStack(ILGenerator ilGenerator, LocalBuilder elementLocal, FieldInfo originalFieldInfo) 
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			Guard.ThrowIf.Argument.IsNull(elementLocal, nameof(elementLocal));
			Guard.ThrowIf.Argument.IsNull(originalFieldInfo, nameof(originalFieldInfo));
			
			// Loads the element by value and reads the field, so the generated field receives the
			// same value with no conversion.
			ILCodeHelper.Ldloc(ilGenerator, elementLocal);
			ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
		}

		/// <summary>
		/// PutFieldOnStack allocates nothing, so there is nothing to release.
		/// </summary>
		public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo,
			LocalBuilder internalStructure) 
		{
		}
	}
}
