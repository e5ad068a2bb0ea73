/*
 * Generates IL for a managed out array argument that the native side fills through an ArxArray.
 * Before the native call, PutArgumentOnStack uses the ArxArrayUtils instance held in a field of
 * the generated object to create a native array, and passes its address. After the call,
 * PickUpArgumentFromStackIfNeed reads the ArxArrayInterop header, allocates a managed array of
 * that size, stores it through the by-ref argument and fills it. Primitive elements are filled
 * with one Marshal.Copy, and other element types with a PtrToStructure loop. The method then
 * deletes the native array. The pointer local ties both calls together, so they must run in that
 * order.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using MethodInfo = System.Reflection.MethodInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out
{
	internal sealed class OutBlittableArxArrayArgument : IMarshalArgument
	{


		private readonly int _argumentIndex;
		private readonly Type _elementType;
		/// <summary>
		/// A field of the generated type that holds the ArxArrayUtils instance. It is read through
		/// arg 0, so the wrapper method must be an instance method.
		/// </summary>
		private readonly FieldBuilder _arxArrayUtilsField;
		/// <summary>
		/// PutArgumentOnStack declares this, and PickUpArgumentFromStackIfNeed reuses it; that
		/// method's guard throws if it is still null.
		/// </summary>
		private LocalBuilder? _arxArrayPtr;


		internal OutBlittableArxArrayArgument(int argumentIndex, Type argumentType,
			FieldBuilder arxArrayUtilsField)
		{
			Guard.ThrowIf.Argument.IsNull(argumentType, nameof(argumentType));
			Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField, nameof(arxArrayUtilsField));
			
			_argumentIndex = argumentIndex;
			_arxArrayUtilsField = arxArrayUtilsField;
			
			// The argument type must be a by-ref or pointer to an array, so two GetElementType
			// steps reach the element: ImageSize[]& gives ImageSize[], then ImageSize. A plain
			// array or a non-array type yields null, and the guard throws.
			Type? elementType = argumentType.GetElementType()?.GetElementType();
			Guard.ThrowIf.Variable.IsNull(elementType, nameof(elementType));
			_elementType = elementType;
		}
		
		
		public Type ArgumentType => typeof(ArxArrayInterop).MakePointerType();


		public void PutArgumentOnStack(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			
			_arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr));
			
			//   ldarg.0
            //   ldfld               class Prisarix.NativeWrappersGenerator.Utils.ArxArrayUtils`1<valuetype ImageUtils_WrapperNamespace.ImageSize>
            //   ldc.i4.0
            //   call                uint32 class Prisarix.NativeWrappersGenerator.Utils.ArxArrayUtils`1<valuetype ImageUtils_WrapperNamespace.ImageSize>::CreateArrayInstance(int32)
            //   stloc.0
            //   ldloc.0
            ILCodeHelper.LdArg(ilGenerator, 0);
            ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
            // The constant 0 is CreateArrayInstance's int argument. The returned pointer is kept
            // in the local and also left on the stack as the argument itself.
            ilGenerator.Emit(OpCodes.Ldc_I4_0);
            ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
            ILCodeHelper.Stloc(ilGenerator, _arxArrayPtr);
            ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
		}


		public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			Guard.ThrowIf.Field.IsNull(_arxArrayPtr, nameof(_arxArrayPtr));
			
			// The unmanaged size of one element is computed here; the structure loop uses it as
			// the stride between consecutive native elements.
			LocalBuilder arrayElementSizeLocal = ilGenerator.DeclareLocal(typeof(int));
			
			// IL:
			//   ldtoken ImageInfoNative
			//   call System.Type System.Type::GetTypeFromHandle(valuetype System.RuntimeTypeHandle)
            //   call int32 __Sizeof(class [System.Runtime]System.Type)
            //   stloc.2

            ilGenerator.Emit(OpCodes.Ldtoken, _elementType);
            ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
            
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
            ILCodeHelper.Stloc(ilGenerator, arrayElementSizeLocal);

            
            // IL:
            //   ldloc.0
            //   call T System.Runtime.InteropServices.Marshal::PtrToStructure(native int)
            //   stloc.s    V_4
            LocalBuilder arxArrayStructureLocal = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
            // The header is copied into a managed ArxArrayInterop local so that its size and data
            // fields can be read by address afterwards.
            MethodInfo ptrToStructureGenericMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(new []{ typeof(ArxArrayInterop) });
            ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
            ilGenerator.Emit(OpCodes.Call, ptrToStructureGenericMethodInfo);
            ILCodeHelper.Stloc(ilGenerator, arxArrayStructureLocal);
            
            
            // IL:
            //   ldloca.s V_0
            //   ldflda valuetype Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers.ArxArrayInterop Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers.ArxArrayInterop::data
            //   ldobj nint
            //   stloc.s V_6
            LocalBuilder arxArrayDataPtrLocal = ilGenerator.DeclareLocal(typeof(IntPtr));
            ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayStructureLocal);
            ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
            // ldobj copies the data pointer out of the header, so the loop can advance this local
            // without changing the header copy.
            ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
            ILCodeHelper.Stloc(ilGenerator, arxArrayDataPtrLocal);

			
			// IL:
			//   ldarg.1
			//   ldloca.s   V_0
			//   ldfld      uint32_t Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers.ArxArray::size
			//   newarr     ImageUtils_WrapperNamespace.ImageSize
			//   stind.ref
			ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
			ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayStructureLocal);
			ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
			ilGenerator.Emit(OpCodes.Newarr, _elementType);
			ilGenerator.Emit(OpCodes.Stind_Ref);
			

			// Only primitive element types such as int or double take the bulk copy path; all
			// other element types, including blittable structures, go through the per-element
			// loop.
			if (_elementType.IsPrimitive)
			{
				// IL:
				//   ldloca.s V_Array_0
				//   ldfld System.UInt32 Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers.ArxArray::size
				//   brfalse.s IL_0044

				//   ldloc.s V_11 (data)
				//   ldarg.1
				//   ldind.ref
				//   ldc.i4.0
				//   ldloca.s V_Array_0
				//   ldfld System.UInt32 Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers.ArxArray::size
				//   call System.Void System.Runtime.InteropServices.Marshal::Copy(native int, T[], int32, int32)

				//   IL_0044:
				Label exitLabel = ilGenerator.DefineLabel();
				ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayStructureLocal);
				ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
				// An empty native array skips the copy entirely, so its data pointer is never
				// passed to Marshal.Copy.
				ilGenerator.Emit(OpCodes.Brfalse_S, exitLabel);
				
				ILCodeHelper.Ldloc(ilGenerator, arxArrayDataPtrLocal);
				ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
				ilGenerator.Emit(OpCodes.Ldind_Ref);
				ilGenerator.Emit(OpCodes.Ldc_I4_0);
				ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayStructureLocal);
				ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
				// The Marshal.Copy overload is chosen by element type, for example the double[]
				// overload for double elements. It copies size elements into the array, starting
				// at index 0.
				MethodInfo copyMethodInfo = MarshalInfo.GetMarshalCopyMethodInfo(_elementType);
				ilGenerator.Emit(OpCodes.Call, copyMethodInfo);
		        
				ilGenerator.MarkLabel(exitLabel);
			}
			else
			{
				// IL:
				//   ldc.i4.0
				//   stloc.s V_14
				//   br IL_0072
				LocalBuilder loopIndexLocal = ilGenerator.DeclareLocal(typeof(int));
				ilGenerator.Emit(OpCodes.Ldc_I4_0);
				ILCodeHelper.Stloc(ilGenerator, loopIndexLocal);
				Label continueLabel = ilGenerator.DefineLabel();
				// The loop enters at the condition, so the increment placed above it runs only
				// between iterations, and a size of 0 exits at once.
				ilGenerator.Emit(OpCodes.Br, continueLabel);
		        
				// IL_005d:
				//   ldloc.s V_14
				//   ldc.i4.1
				//   add
				//   stloc.s V_14
				Label loopLabel = ilGenerator.DefineLabel();
				ilGenerator.MarkLabel(loopLabel);
				ILCodeHelper.Ldloc(ilGenerator, loopIndexLocal);
				ilGenerator.Emit(OpCodes.Ldc_I4_1);
				ilGenerator.Emit(OpCodes.Add);
				ILCodeHelper.Stloc(ilGenerator, loopIndexLocal);
		        
				// IL_0072:
				//   ldloc.s V_14
				//   ldloca.s V_Array_0
				//   ldfld uint32_t Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers.ArxArray::size
				//   bge exit
				ilGenerator.MarkLabel(continueLabel);
				ILCodeHelper.Ldloc(ilGenerator, loopIndexLocal);
				ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayStructureLocal);
				ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
				Label exitLoopLabel = ilGenerator.DefineLabel();
				// For a size of 3, the body runs for i = 0, 1 and 2, and i = 3 exits.
				ilGenerator.Emit(OpCodes.Bge, exitLoopLabel);
		        
				LocalBuilder elementLocal = ilGenerator.DeclareLocal(_elementType);

				// выгружаем очередную структуру из неуправляемой памяти
				// IL:
				//   ldloc.s V_data
				//   call T System.Runtime.InteropServices.Marshal::PtrToStructure(native int)
				MethodInfo methodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(new []{ _elementType });
				ILCodeHelper.Ldloc(ilGenerator, arxArrayDataPtrLocal);
				ilGenerator.Emit(OpCodes.Call, methodInfo);
				ILCodeHelper.Stloc(ilGenerator, elementLocal);
		        
				// копируем структуру в управляемый массив
				// IL:
                //   ldarg.s V_Array
                //   ldind.ref
                //   ldloc.s V_14 (counter)
                //   ldelema InteropTypesWrappers.ImageInfoNative
                //   ldloca.s V___ (element)
                //   cpobj ImageUtils_WrapperNamespace.ImageSize
				ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
				ilGenerator.Emit(OpCodes.Ldind_Ref);
				ILCodeHelper.Ldloc(ilGenerator, loopIndexLocal);
				ilGenerator.Emit(OpCodes.Ldelema, _elementType);
				ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
				ilGenerator.Emit(OpCodes.Cpobj, _elementType);
		        
				// увеличиваем указатель на неуправляемые данные
				// IL:
                //   ldloc.s     V_11 (data)
                //   ldloc.s     V_10 (element size)
                //   call        System.IntPtr::op_Addition
                //   stloc.s     V_11 (data)
				ILCodeHelper.Ldloc(ilGenerator, arxArrayDataPtrLocal);
				ILCodeHelper.Ldloc(ilGenerator, arrayElementSizeLocal);
				ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
				// With an element size of 8, the reads fall at data, data + 8 and data + 16, one
				// stride per iteration.
				ILCodeHelper.Stloc(ilGenerator, arxArrayDataPtrLocal);
				ilGenerator.Emit(OpCodes.Br, loopLabel);
				ilGenerator.MarkLabel(exitLoopLabel);
			}
			
			// удаляем массив
			ILCodeHelper.LdArg(ilGenerator, 0);
			ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
			ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
			ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
		}
		
	}
}
