/*
 * Marshals a struct returned from native code whose fields need conversion. The constructor maps
 * each public instance field of the managed struct to an IInternalField and builds an
 * InternalStructure whose GeneratedType is the native-side layout. At emit time, Put declares a
 * local of that type and pushes its address as a hidden argument. Pick then copies the native
 * result into the local, builds the managed struct field by field, and leaves it on the stack, so
 * Put must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

internal sealed class NotBlittableStructReturnValue : IMarshalReturnValue
{
    private readonly IArxStringUtils _arxStringUtils;
    private readonly InternalStructure _internalStructure;
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;
    private readonly InteropAssemblyGenerator _interopAssemblyGenerator;
    /// <summary>
    /// Set by Put and read by Pick; a second Put before Pick replaces it, so the two calls for one
    /// emitted method must pair up.
    /// </summary>
    private LocalBuilder? _internalStructLocal;

    internal NotBlittableStructReturnValue(
        Type originalStructureType,
        InternalStructGenerator structGenerator,
        IArxStringUtils arxStringUtils,
        InteropAssemblyGenerator interopAssemblyGenerator)
    {
        ArgumentNullException.ThrowIfNull(originalStructureType);
        ArgumentNullException.ThrowIfNull(structGenerator);
        ArgumentNullException.ThrowIfNull(arxStringUtils);
        ArgumentNullException.ThrowIfNull(interopAssemblyGenerator);

        _arxStringUtils = arxStringUtils;
        _interopAssemblyGenerator = interopAssemblyGenerator;

        // The same array feeds both the field mapping and InternalStructure, so both see the
        // fields in one order.
        FieldInfo[] originalFields = originalStructureType.GetFields(BindingFlags.Instance | BindingFlags.Public);

        _internalStructureFields = GetInternalStructureFields(originalFields);

        // Select keeps the order, so light field i corresponds to original field i.
        List<LightFieldInfo> lightFields = _internalStructureFields.Select(f => f.FieldInfo).ToList();

        _internalStructure = new InternalStructure(structGenerator, originalStructureType, originalFields, lightFields);
    }

    public Type ReturnType => _internalStructure.GeneratedType.MakePointerType();
    public bool PassReturnTypeAsParameter => true;

    public void PutReturnValueOnStackIfNeed(ILGenerator ilGenerator)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);

        _internalStructLocal = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);

        ilGenerator.Emit(OpCodes.Ldloca_S, _internalStructLocal);
    }

    public void PickUpReturnValueFromStackIfNeed(ILGenerator ilGenerator)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);
        Guard.ThrowIf.Field.IsNull(_internalStructLocal, nameof(_internalStructLocal));

        // Copies the generated structure from the pointer the native call left on the stack into
        // the local Put declared.
        ilGenerator.Emit(OpCodes.Ldobj, _internalStructure.GeneratedType);
        ILCodeHelper.Stloc(ilGenerator, _internalStructLocal!);

        LocalBuilder resultStructLocal = ilGenerator.DeclareLocal(_internalStructure.OriginalType);
        ilGenerator.Emit(OpCodes.Ldloca_S, resultStructLocal);
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.OriginalType);

        // Index i must name the same field in the internal field list, OriginalFields and
        // GeneratedFields. Example: for fields int A and bool B, A is stored unchanged and B comes
        // from the generated byte via ToBoolean.
        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            IInternalField internalField = _internalStructureFields[i];

            FieldInfo originalField = _internalStructure.OriginalFields[i];
            FieldInfo extLibField = _internalStructure.GeneratedFields[i];

            // The target address goes first, so that after the field helper pushes the converted
            // value, stfld finds the address and the value in the right order.
            ilGenerator.Emit(OpCodes.Ldloca_S, resultStructLocal);
            internalField.PickUpFieldFromStack(ilGenerator, extLibField, _internalStructLocal!);
            ilGenerator.Emit(OpCodes.Stfld, originalField);
        }

        ILCodeHelper.Ldloc(ilGenerator, resultStructLocal);
    }

    /// <summary>
    /// Chooses a native form per field. Strings follow their MarshalAsPrisarixString attribute:
    /// ArxString becomes ArxStringInterop and LpWStr becomes a char pointer. A bool becomes a byte,
    /// and an interface becomes an ObjectPtr plus the wrapper constructor. Anything else must be
    /// blittable and keeps its type; unsafe is needed for typeof(char*).
    /// </summary>
    private unsafe IReadOnlyList<IInternalField> GetInternalStructureFields(IEnumerable<FieldInfo> originalFields)
    {
        var result = new List<IInternalField>();

        foreach (FieldInfo originalField in originalFields)
        {
            if (originalField.FieldType == typeof(string))
            {
                MarshalAsPrisarixAttribute.NativeStringType? nativeStringType = originalField
                    .GetCustomAttribute<Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute.MarshalAsPrisarixStringAttribute>()
                    ?.NativeStringType;
                // A string with no attribute or no NativeStringType is rejected, since there is no
                // default native format.
                if (!nativeStringType.HasValue)
                {
                    throw new NotSupportedException(
                        "MarshalAsPrisarixStringAttribute attribute didn't specified or incorrect on a string parameter");
                }

                switch (nativeStringType.Value)
                {
                    case MarshalAsPrisarixAttribute.NativeStringType.ArxString:
                        {
                            var field = new ArxStringInternalField(
                                new LightFieldInfo(originalField.Name, typeof(ArxStringInterop)),
                                _arxStringUtils);
                            result.Add(field);
                            break;
                        }
                    case MarshalAsPrisarixAttribute.NativeStringType.LpWStr:
                        {
                            var field = new LpwStrInternalField(
                                new LightFieldInfo(originalField.Name, typeof(char*)));
                            result.Add(field);
                            break;
                        }
                    default:
                        throw new NotSupportedException(
                            "MarshalAsPrisarixStringAttribute attribute didn't specified or incorrect on a string parameter");
                }
            }
            else if (originalField.FieldType == typeof(bool))
            {
                // A bool is carried as one byte and converted back on the way out.
                var field = new BoolInternalField(new LightFieldInfo(originalField.Name, typeof(byte)));
                result.Add(field);
            }
            else if (originalField.FieldType.IsInterface)
            {
                var field = new LightFieldInfo(originalField.Name, typeof(ObjectPtr));
                // The constructor is fetched here so that the emitted newobj has a target.
                ConstructorInfo constructor = _interopAssemblyGenerator.GetConstructor(originalField.FieldType);
                var internalField = new InterfacePtrInternalField(field, constructor);
                result.Add(internalField);
            }
            else
            {
                // Reached only for types none of the cases above handled; a non-blittable type
                // stops generation here.
                if (!BlittableHelper.IsBlittable(originalField.FieldType))
                {
                    throw new Exception($"Struct {originalField.FieldType}'s field isn't blittable");
                }

                var field = new PrimitiveTypeInternalField(
                    new LightFieldInfo(originalField.Name, originalField.FieldType));
                result.Add(field);
            }
        }

        return result;
    }
}
