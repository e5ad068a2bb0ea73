/*
 * Builds the IL that lets a generated wrapper class reach a native object through a pointer and
 * call that object's virtual functions by slot. The emitted constructor stores the pointer it
 * receives in the public _instance field. It then copies the first pointer-sized value at that
 * address into a private _originalVTables field and creates one ArxArrayUtils per array marshaling
 * attribute. Inside a wrapper method, PutInstanceOnStack must be emitted before PutMethodOnStack,
 * because it declares the local that both of them load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using static System.Reflection.Emit.OpCodes;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers
{
    internal sealed class NativeInstance
    {
        /// <summary>
        /// Name of the single field of the generated internal struct; GenerateInternalStruct
        /// creates it and GenerateConstructor looks it up by this name.
        /// </summary>
        private const string OriginalVTables = "_originalVTables";
        private const string NativeVTablePtr = "vfptr";
        private const string NativeInstanceFieldName = "_instance";
        private readonly TypeBuilder _typeBuilder;
        private readonly Type _internalStruct;
        /// <summary>
        /// Set by PutInstanceOnStack and read by PutMethodOnStack; each PutInstanceOnStack call
        /// declares a fresh local in the given generator and replaces this one.
        /// </summary>
        private LocalBuilder _nativeInstancePtr;

        internal NativeInstance(TypeBuilder typeBuilder, InternalStructGenerator internalStructGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(typeBuilder, nameof(typeBuilder));
            Guard.ThrowIf.Argument.IsNull(internalStructGenerator, nameof(internalStructGenerator));
            _typeBuilder = typeBuilder;
            // Only the signature, taking the native pointer, is defined here; GenerateConstructor
            // writes the body later.
            ConstructorBuilder = _typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(IntPtr) });
            NativeInstanceField = typeBuilder.DefineField(NativeInstanceFieldName, typeof(IntPtr), FieldAttributes.Public);
            _internalStruct = GenerateInternalStruct(internalStructGenerator);
        }

        internal Type Type => typeof(IntPtr);
        internal ConstructorBuilder ConstructorBuilder { get; }
        internal FieldBuilder NativeInstanceField { get; }
   
        /// <summary>
        /// Slot size in the native vtable: 8 bytes in a 64-bit process, 4 in a 32-bit one.
        /// </summary>
        private static readonly int PtrSize = Environment.Is64BitProcess ? 8 : 4;

        internal void GenerateConstructor(IReadOnlyDictionary<MarshalAsPrisarixAttribute.MarshalAsPrisarixArrayAttribute, FieldBuilder> arrayUtilsFields)
        {
            Guard.ThrowIf.Argument.IsNull(arrayUtilsFields, nameof(arrayUtilsFields));

            if (_typeBuilder.BaseType == null)
            {
                throw new Exception("There is no a BaseType of typeBuilder");
            }

            // The emitted constructor first calls the base type's public parameterless
            // constructor, so the base type must have one.
            var baseConstructor = _typeBuilder.BaseType.GetConstructor(new Type[0]);
            if (baseConstructor == null)
            {
                throw new Exception("There is no a default constructor of BaseType of typeBuilder");
            }

            var ilGenerator = ConstructorBuilder.GetILGenerator();

            ILCodeHelper.LdArg(ilGenerator, 0);
            ilGenerator.Emit(Call, baseConstructor);

            ILCodeHelper.LdArg(ilGenerator, 0);
            ILCodeHelper.LdArg(ilGenerator, 1);
            ilGenerator.Emit(Stfld, NativeInstanceField);

            // This stays on the stack underneath the value read from the native object, ready for
            // the Stfld into the backup field.
            ILCodeHelper.LdArg(ilGenerator, 0);

            ILCodeHelper.LdArg(ilGenerator, 0);
            ilGenerator.Emit(Ldfld, NativeInstanceField);
            // Converting _instance to void* lets the following Ldfld read the struct's vfptr field
            // directly from native memory, which is the first pointer-sized value of the native
            // object.
            ilGenerator.Emit(Call, IntPtrInfo.OpExplicitMethodInfo);

            var backupField = _typeBuilder.DefineField(OriginalVTables, typeof(IntPtr), FieldAttributes.Private);
            var vftableField = _internalStruct.GetField(NativeVTablePtr);

            ilGenerator.Emit(Ldfld, vftableField);
            ilGenerator.Emit(Stfld, backupField);

            // This call also emits the closing Ret, so nothing can be emitted into the constructor
            // after it.
            InitializeArrayUtilsFields(arrayUtilsFields, ilGenerator);
        }

        
        /// <summary>
        /// Emits code that loads this._instance, converts it to void*, saves it in a new local, and
        /// leaves a copy on the stack as the native this argument.
        /// </summary>
        internal unsafe void PutInstanceOnStack(ILGenerator ilGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));

            _nativeInstancePtr = ilGenerator.DeclareLocal(typeof(void*));
            ILCodeHelper.LdArg(ilGenerator, 0);
            ilGenerator.Emit(Ldfld, NativeInstanceField);
            ilGenerator.Emit(Call, IntPtrInfo.OpExplicitMethodInfo);
            ILCodeHelper.Stloc(ilGenerator, _nativeInstancePtr);
            ILCodeHelper.Ldloc(ilGenerator, _nativeInstancePtr);
        }

        internal void PutMethodOnStack(MethodItem methodItem, ILGenerator ilGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(methodItem, nameof(methodItem));
            Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
            Guard.ThrowIf.Field.IsNull(_nativeInstancePtr, nameof(_nativeInstancePtr));

            // The emitted code loads the saved pointer and dereferences it to get the vtable
            // address. It adds Index * PtrSize and dereferences again to get the function pointer.
            // For example, Index 3 in a 64-bit process reads the slot at vtable + 24.
            ILCodeHelper.Ldloc(ilGenerator, _nativeInstancePtr);

            var ldindCodes = Environment.Is64BitProcess ? Ldind_I8 : Ldind_I4;
            ilGenerator.Emit(ldindCodes);
            ilGenerator.Emit(Ldc_I4, methodItem.Index * PtrSize);
            // Ldc_I4 pushes a 32-bit value, so in a 64-bit process it is widened to 64 bits to
            // match the address from Ldind_I8 before Add.
            if (Environment.Is64BitProcess)
            {
                ilGenerator.Emit(Conv_I8);
            }
            ilGenerator.Emit(Add);
            ilGenerator.Emit(ldindCodes);
        }

        private static Type GenerateInternalStruct(InternalStructGenerator internalStructGenerator)
        {
            var f1 = new LightFieldInfo(NativeVTablePtr, typeof(IntPtr));
            var fields = new List<LightFieldInfo> { f1 };
            return internalStructGenerator.GenerateInternalStruct("NativeInstance", fields);
        }

        private static void InitializeArrayUtilsFields(IReadOnlyDictionary<MarshalAsPrisarixAttribute.MarshalAsPrisarixArrayAttribute, FieldBuilder> arrayUtilsFields, ILGenerator ilGenerator)
        {
            // The library and export names of each key are baked into the IL as string constants,
            // so every constructed wrapper builds its own ArxArrayUtils and stores it in the field
            // mapped to that key.
            foreach (var pair in arrayUtilsFields)
            {
                ILCodeHelper.LdArg(ilGenerator, 0);                
                ilGenerator.Emit(Ldstr, pair.Key.LibraryName);
                ilGenerator.Emit(Ldstr, pair.Key.CreatingMethod);
                ilGenerator.Emit(Ldstr, pair.Key.DeletingMethod);
                ilGenerator.Emit(Newobj, ArxArrayUtils.ConstructorInfo);
                ilGenerator.Emit(Stfld, pair.Value);
            }

            ilGenerator.Emit(Ret);
        }
    }
}
