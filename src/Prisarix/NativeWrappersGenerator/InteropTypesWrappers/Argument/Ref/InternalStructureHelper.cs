/*
 * Translates the fields of a managed structure, read through reflection, into descriptors for the
 * fields of an internal native-layout structure. The one method walks the fields in enumeration
 * order and chooses a descriptor by field type. Strings and arrays are chosen by their marshalling
 * attribute, bool becomes a byte, interfaces become an object pointer, enums become int, and other
 * blittable types keep their own type. Each array descriptor receives the array-utils field that
 * its attribute selects. The non-blittable array descriptor is also given the struct and assembly
 * generators and both utility sources. Fields with no attribute or an unsupported attribute raise
 * exceptions instead of being skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal static class InternalStructureHelper
{
    /// <summary>
    /// Returns one descriptor per input field, in the same order, so positions in the result match
    /// the source fields. An empty input gives an empty list.
    /// </summary>
    internal static IReadOnlyList<IInternalField> GetInternalStructureFields
    (
        IEnumerable<FieldInfo> originalFields,
        IArxStringUtils arxStringUtils,
        ArxArrayUtilsInfoField arxArrayUtilsInfoField,
        InternalStructGenerator structGenerator,
        InteropAssemblyGenerator interopAssemblyGenerator
    )
    {
        // These arguments are checked before iteration starts, so a null fails before any field is
        // processed.
        Guard.ThrowIf.Argument.IsNull(originalFields);
        Guard.ThrowIf.Argument.IsNull(arxStringUtils);
        Guard.ThrowIf.Argument.IsNull(arxArrayUtilsInfoField);
        Guard.ThrowIf.Argument.IsNull(structGenerator);
        List<IInternalField> internalFields = new();
        foreach(var originalField in originalFields)
        {
            // Type tests run in this order and the first match wins. String is tested before the
            // array, interface and enum branches, and anything not matched falls to the blittable
            // check at the end.
            if(originalField.FieldType == typeof(string))
            {
                var attr=originalField.GetCustomAttribute<MarshalAsPrisarixStringAttribute>();
                // A missing attribute leaves attr null, so attr?.NativeStringType is null and
                // neither comparison matches. That sends the field to the exception below.
                if(attr?.NativeStringType==NativeStringType.ArxString)
                {
                    internalFields.Add(new ArxStringInternalField
                    (
                        new(originalField.Name,typeof(ArxStringInterop)),
                        arxStringUtils
                    ));
                }
                else if(attr?.NativeStringType==NativeStringType.Unicode)
                {
                    // Unicode strings become a raw char pointer field with no utility object
                    // attached.
                    internalFields.Add(new LpwStrInternalField
                    (
                        new(originalField.Name,typeof(char*))
                    ));
                }
                else
                {
                    throw new NotSupportedException
                    (
                        $"MarshalAsPrisarixStringAttribute attribute didn't specified or specified incorrect on a string field {originalField.FieldType.Name}"
                    );
                }
            }
            else if(originalField.FieldType==typeof(bool))
            {
                // bool is stored as a one-byte field; for example, a managed bool field named Flag
                // becomes a byte field named Flag.
                internalFields.Add(new BoolInternalField(new LightFieldInfo(originalField.Name,typeof(byte))));
            }
            else if(originalField.FieldType.IsArray)
            {
                var attr=originalField.GetCustomAttribute<MarshalAsPrisarixArrayAttribute>();
                if(attr==null)
                {
                    throw new NotSupportedException
                    (
                        $"MarshalAsPrisarixArrayAttribute attribute didn't specified on an array parameter {originalField.FieldType.Name}"
                    );
                }
                // Resolves which array-utils field the attribute selects. The result is passed to
                // whichever array descriptor is built below.
                var arxArrayUtils=arxArrayUtilsInfoField.GetArxArrayUtilsField(attr);
                // Every array field, whatever its element type, becomes an ArxArrayInterop field
                // that keeps the original name.
                LightFieldInfo lightFieldInfo = new
                (
                    originalField.Name,
                    typeof(ArxArrayInterop)
                );
                if(attr.NativeArrayType == NativeArrayType.Common)
                {
                    // The blittability test is made on the field's array type. A non-blittable
                    // result selects the descriptor that also receives the generators and both
                    // utility sources.
                    if(!BlittableHelper.IsBlittable(originalField.FieldType))
                    {
                        NotBlittableArxArrayInternalField field = new
                        (
                            lightFieldInfo,
                            originalField.FieldType,
                            arxArrayUtils,
                            structGenerator,
                            arxStringUtils,
                            arxArrayUtilsInfoField,
                            interopAssemblyGenerator
                        );
                        internalFields.Add(field);
                    }
                    else
                    {
                        BlittableArxArrayInternalField field = new
                        (
                            lightFieldInfo,
                            arxArrayUtils
                        );
                        internalFields.Add(field);
                    }
                }
                else if(attr.NativeArrayType == NativeArrayType.ArxStrArray)
                {
                    // Only exactly string[] is accepted here. Any other array type, for example
                    // object[], throws even though the attribute asks for a string array.
                    if(originalField.FieldType!=typeof(string).MakeArrayType())
                    {
                        throw new NotSupportedException($"Type {originalField.FieldType} isn't ArxArray of ArxString");
                    }
                    StringArxArrayInternalField field = new
                    (
                        lightFieldInfo,
                        arxArrayUtils,
                        arxStringUtils
                    );
                    internalFields.Add(field);
                }
                else
                {
                    throw new NotSupportedException
                    (
                        $"MarshalAsPrisarixArrayAttribute attribute didn't specified or specified incorrect on a array field {originalField.FieldType.Name}"
                    );
                }
            }
            else if(originalField.FieldType.IsInterface)
            {
                LightFieldInfo lightFieldInfo = new
                (
                    originalField.Name,
                    typeof(ObjectPtr)
                );
                // The native field for the interface type comes from the assembly generator and is
                // paired with an ObjectPtr-typed internal field.
                var nativeInterfaceField=interopAssemblyGenerator.GetNativeField(originalField.FieldType);
                InterfacePtrInternalField field = new
                (
                    lightFieldInfo,
                    nativeInterfaceField
                );
                internalFields.Add(field);
            }
            else if(originalField.FieldType.IsEnum)
            {
                // Enum fields are declared as int in the internal structure.
                PrimitiveTypeInternalField field = new
                (
                    new
                    (
                        originalField.Name,
                        typeof(int)
                    )
                ); 
                internalFields.Add(field);
            }
            else
            {
                // Remaining types must be blittable, because they are copied into the internal
                // structure with their type unchanged. Otherwise a plain Exception is thrown, not
                // the NotSupportedException used by the other branches.
                if(!BlittableHelper.IsBlittable(originalField.FieldType))
                {
                    throw new Exception("Struct field isn't blittable");
                }
                PrimitiveTypeInternalField field = new
                (
                    new
                    (
                        originalField.Name,
                        originalField.FieldType
                    )
                );
                internalFields.Add(field);
            }
        }
        return internalFields;
    }
}
