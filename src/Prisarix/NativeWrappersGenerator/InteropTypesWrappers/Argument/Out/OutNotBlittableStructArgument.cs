/*
 * Marshals a by-reference parameter of a non-blittable struct through a generated native struct
 * that has one converted field per public instance field. PutArgumentOnStack fills a local of the
 * generated type from the managed value field by field and passes its address.
 * PickUpArgumentFromStackIfNeed copies each generated field back into the caller's struct through
 * the argument reference, then lets each field marshaller free what it allocated.
 * GetInternalStructureFields runs from the constructor and picks one marshaller per field by type
 * and attributes. All three steps pair fields by index.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.SingleStructureField;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;

internal sealed class OutNotBlittableStructArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly IArxStringUtils _arxStringUtils;
    private readonly InternalStructure _internalStructure;
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;
    private readonly ArxArrayUtilsInfoField _arxArrayUtilsInfoField;
    /// <summary>
    /// Holds the generated struct between the two emit calls. Its address is the native argument,
    /// so it lives only as long as the emitted method's frame.
    /// </summary>
    private LocalBuilder? _generatedStruct;

    internal OutNotBlittableStructArgument(int argumentIndex, Type originalStructureType,
        InternalStructGenerator structGenerator, IArxStringUtils arxStringUtils, ArxArrayUtilsInfoField
            arxArrayUtilsInfoField)
    {
        Guard.ThrowIf.Argument.IsNull(originalStructureType);
        Guard.ThrowIf.Argument.IsNull(structGenerator);
        Guard.ThrowIf.Argument.IsNull(arxStringUtils);
        Guard.ThrowIf.Argument.IsNull(arxArrayUtilsInfoField);

        _argumentIndex = argumentIndex;
        _arxStringUtils = arxStringUtils;
        _arxArrayUtilsInfoField = arxArrayUtilsInfoField;
        // The parameter type is a by-ref to the struct, so GetElementType yields the struct
        // itself. A type that isn't a reference yields null, and the guard throws.
        var elementType = originalStructureType.GetElementType();
        Guard.ThrowIf.Variable.IsNull(elementType);
        var originalFields = elementType.GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Runs before InternalStructure is built, because the generated struct's fields come from
        // the chosen marshallers.
        _internalStructureFields = GetInternalStructureFields(originalFields);
        var lightFields = _internalStructureFields.Select(f => f.FieldInfo).ToList();
        _internalStructure = new InternalStructure(structGenerator, elementType, originalFields, lightFields);
        ArgumentType = _internalStructure.GeneratedType.MakePointerType();
    }

    public Type ArgumentType { get; }

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);

        _generatedStruct = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);
        ilGenerator.Emit(OpCodes.Ldloca_S, _generatedStruct);
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.GeneratedType);

        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            var internalField = _internalStructureFields[i];
            var originalField = _internalStructure.OriginalFields[i];
            var generatedField = _internalStructure.GeneratedFields[i];
            // The struct address goes on the stack first, so Stfld finds it beneath the converted
            // value that PutFieldOnStack pushes from the managed argument.
            ilGenerator.Emit(OpCodes.Ldloca_S, _generatedStruct);
            internalField.PutFieldOnStack(ilGenerator, _argumentIndex, originalField);
            ilGenerator.Emit(OpCodes.Stfld, generatedField);
        }

        // Passes the local's address as a native int. The native side writes into this same local,
        // which PickUpArgumentFromStackIfNeed reads back.
        ilGenerator.Emit(OpCodes.Ldloca_S, _generatedStruct);
        ilGenerator.Emit(OpCodes.Conv_I);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        // Throws if PutArgumentOnStack was not emitted first for this method.
        Guard.ThrowIf.Field.IsNull(_generatedStruct);

        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            var internalField = _internalStructureFields[i];
            var originalField = _internalStructure.OriginalFields[i];
            var generatedField = _internalStructure.GeneratedFields[i];
            // Loads the reference to the caller's struct, so Stfld writes straight into it.
            ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
            internalField.PickUpFieldFromStack(ilGenerator, generatedField, _generatedStruct);
            ilGenerator.Emit(OpCodes.Stfld, originalField);
            // Release comes after the Stfld, so the native value is converted before the
            // marshaller frees it.
            internalField.DeleteFieldIfNeed(ilGenerator, generatedField, _generatedStruct);
        }
    }

    /// <summary>
    /// Marked unsafe only to name typeof(char*) for UTF-16 strings. The returned list keeps the
    /// order of originalFields, which the index-paired loops depend on.
    /// </summary>
    private unsafe IReadOnlyList<IInternalField> GetInternalStructureFields(IEnumerable<FieldInfo> originalFields)
    {
        var fields = new List<IInternalField>();
        foreach (var originalField in originalFields)
        {
            // Strings need MarshalAsPrisarixStringAttribute. ArxString becomes an ArxStringInterop
            // field and Utf16 becomes a char pointer, while a missing attribute (null) or any
            // other value falls to default and throws.
            if (originalField.FieldType == typeof(string))
            {
                var nativeStringType = originalField.GetCustomAttribute<MarshalAsPrisarixStringAttribute>()
                    ?.NativeStringType;
                switch (nativeStringType)
                {
                    case NativeStringType.ArxString:
                        var arxStringInternalField = new ArxStringInternalField(new LightFieldInfo(originalField.Name,
                                typeof(ArxStringInterop)),
                            _arxStringUtils);
                        fields.Add(arxStringInternalField);
                        break;
                    case NativeStringType.Utf16:
                        var lpwStringInternalField = new LpwStrInternalField(new LightFieldInfo(originalField.Name,
                            typeof(char*)));
                        fields.Add(lpwStringInternalField);
                        break;
                    default:
                        throw new NotSupportedException(
                            "MarshalAsPrisarixStringAttribute attribute didn't specified or incorrect on a string parameter");
                }
            }
            else if (originalField.FieldType.IsArray)
            {
                // Only arrays marked ArxArray whose type passes the blittability check are
                // accepted. The utils field is chosen from the attribute, and the native field is
                // an ArxArrayInterop.
                var attribute = originalField.GetCustomAttribute<MarshalAsPrisarixArrayAttribute>();
                if (attribute == null)
                {
                    throw new NotSupportedException(
                        "MarshalAsPrisarixArrayAttribute attribute didn't specified on an array parameter " +
                        originalField.FieldType.Name);
                }

                if (attribute.NativeArrayType == NativeArrayType.ArxArray)
                {
                    if (!BlittableHelper.IsBlittable(originalField.FieldType))
                    {
                        throw new Exception("Struct field isn't blittable");
                    }

                    var arxArrayUtilsField = _arxArrayUtilsInfoField.GetArxArrayUtilsField(attribute);
                    var blittableArxArrayField = new BlittableArxArrayInternalField(new LightFieldInfo(
                        originalField.Name, typeof(ArxArrayInterop)), originalField.FieldType, arxArrayUtilsField);
                    fields.Add(blittableArxArrayField);
                }
                else
                {
                    throw new NotSupportedException(
                        "MarshalAsPrisarixArrayAttribute attribute didn't specified or specified incorrect on a array field " +
                        originalField.FieldType.Name);
                }
            }
            else if (originalField.FieldType == typeof(bool))
            {
                // A bool is carried as a single byte in the generated struct.
                var boolField = new BoolInternalField(new LightFieldInfo(originalField.Name, typeof(byte)));
                fields.Add(boolField);
            }
            else if (originalField.FieldType.IsEnum)
            {
                // Enums are carried as int whatever their underlying type, so a byte-backed enum
                // still takes four bytes natively.
                var boolField = new PrimitiveTypeInternalField(new LightFieldInfo(originalField.Name, typeof(int)));
                fields.Add(boolField);
            }
            else
            {
                // Any other type must be blittable and keeps its own type in the generated struct;
                // otherwise construction fails with a plain Exception.
                if (!BlittableHelper.IsBlittable(originalField.FieldType))
                {
                    throw new Exception("Struct field isn't blittable");
                }

                var boolField = new PrimitiveTypeInternalField(new LightFieldInfo(originalField.Name,
                    originalField.FieldType));
                fields.Add(boolField);
            }
        }

        return fields;
    }
}
