/*
 * Passes a struct that can't be handed to native code as it is, by building a generated
 * counterpart in the wrapper. The constructor maps each public instance field to an IInternalField
 * handler, and InternalStructure generates the matching type, which becomes ArgumentType.
 * PutArgumentOnStack emits IL that fills a local of that type field by field from the original
 * argument and pushes it. PickUpArgumentFromStackIfNeed reads that same local after the call, so
 * it must be emitted after PutArgumentOnStack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In.Field;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

internal sealed class NotBlittableStructArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly InternalStructure _internalStructure;
    /// <summary>
    /// Holds one handler per public instance field, in the order GetFields returned the fields. The
    /// loops pair entry i with index i of InternalStructure's original and generated field lists,
    /// so they rely on all three lists keeping that same order.
    /// </summary>
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;
    /// <summary>
    /// Set by PutArgumentOnStack and later read by PickUpArgumentFromStackIfNeed.
    /// </summary>
    private LocalBuilder? _structureLocal;

    internal NotBlittableStructArgument(int argumentIndex, Type originalStructureType,
        InternalStructGenerator structGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(originalStructureType, nameof(originalStructureType));
        Guard.ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));

        _argumentIndex = argumentIndex;
        // Only public instance fields are mapped. Private and static fields are not copied into
        // the generated struct.
        var originalFields = originalStructureType.GetFields(BindingFlags.Public | BindingFlags.Instance);
        _internalStructureFields = GetInternalStructureFields(originalFields);
        var internalStructureLightFields = _internalStructureFields.Select(f => f.FieldInfo).ToList();
        _internalStructure = new InternalStructure(structGenerator, originalStructureType, originalFields,
            internalStructureLightFields);
        ArgumentType = _internalStructure.GeneratedType;
    }

    public Type ArgumentType { get; }

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));

        // The local is zeroed with Initobj before any of its fields are set.
        var structureLocalBuilder = _structureLocal = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);
        ilGenerator.Emit(OpCodes.Ldloca_S, structureLocalBuilder);
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.GeneratedType);

        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            var internalStructureField = _internalStructureFields[i];
            var originalFieldInfo = _internalStructure.OriginalFields[i];
            var generatedFieldInfo = _internalStructure.GeneratedFields[i];

            // The destination address goes first. After PutFieldOnStack pushes the converted
            // value, Stfld finds the address and the value in the order it needs.
            ilGenerator.Emit(OpCodes.Ldloca_S, structureLocalBuilder);
            internalStructureField.PutFieldOnStack(ilGenerator, _argumentIndex, originalFieldInfo);
            ilGenerator.Emit(OpCodes.Stfld, generatedFieldInfo);
        }

        // The filled struct is pushed by value as the native argument.
        ilGenerator.Ldloc(structureLocalBuilder);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        // Frees the copies that the string fields made with StringToHGlobalUni before the call.
        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            // Bool, enum and blittable fields need no release, so only string fields emit IL here.
            if (_internalStructureFields[i] is LpwStrInternalField)
            {
                ilGenerator.Ldloc(_structureLocal);
                ilGenerator.Emit(OpCodes.Ldfld, _internalStructure.GeneratedFields[i]);
                ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo);
            }
        }
    }

    /// <summary>
    /// Chooses a handler for each field, checked in this order: strings by their
    /// MarshalAsPrisarixString attribute, bool as byte, enums as int, other blittable types as they
    /// are. Any other field type throws. For example, a struct with a string Name marked
    /// NullTerminatedVChar, a bool Flag and an int Count maps to char*, byte and int.
    /// </summary>
    private unsafe IReadOnlyList<IInternalField> GetInternalStructureFields(IEnumerable<FieldInfo> originalFields)
    {
        var result = new List<IInternalField>();
        foreach (var originalField in originalFields)
        {
            if (originalField.FieldType == typeof(string))
            {
                var customAttribute =
                    originalField.GetCustomAttribute<MarshalAsPrisarixStringAttribute>();
                // A missing attribute gives null, which matches no case and reaches the throw
                // below. Any other string type reaches the same throw.
                switch (customAttribute?.NativeStringType)
                {
                    case NativeStringType.ArxString:
                        throw new NotSupportedException("Can't pass ArxString by value");
                    case NativeStringType.NullTerminatedVChar:
                        var lpwStrInternalField =
                            new LpwStrInternalField(new LightFieldInfo(originalField.Name, typeof(char*)));
                        result.Add(lpwStrInternalField);
                        // continue skips the throw below, which handles every other outcome of the
                        // switch.
                        continue;
                }

                throw new NotSupportedException(
                    "MarshalAsPrisarixStringAttribute attribute didn't specified or incorrect on a string parameter");
            }

            if (originalField.FieldType == typeof(bool))
            {
                var boolInternalField =
                    new BoolInternalField(new LightFieldInfo(originalField.Name, typeof(byte)));
                result.Add(boolInternalField);
            }
            else if (originalField.FieldType.IsEnum)
            {
                var primitiveTypeInternalField =
                    new PrimitiveTypeInternalField(new LightFieldInfo(originalField.Name, typeof(int)));
                result.Add(primitiveTypeInternalField);
            }
            else if (BlittableHelper.IsBlittable(originalField.FieldType))
            {
                var primitiveTypeInternalField =
                    new PrimitiveTypeInternalField(new LightFieldInfo(originalField.Name,
                        originalField.FieldType));
                result.Add(primitiveTypeInternalField);
            }
            else
                throw new Exception("Struct field isn't blittable");
        }

        return result;
    }
}
