/*
 * Emits IL that passes a non-blittable struct to native code as a pointer to a generated interop
 * copy. The constructor derives the generated structure and one field wrapper per public instance
 * field. PutArgumentOnStack zero-initialises a local of the generated type, fills each field from
 * the original argument through its wrapper, and pushes the local's address.
 * PickUpArgumentFromStackIfNeed needs PutArgumentOnStack to have run first, since that sets the
 * local; it then lets each wrapper emit cleanup for its field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using JetBrains.Annotations;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal sealed class RefNotBlittableStructArgument : IMarshalArgument
{
    private readonly int _argumentIndex;

    [NotNull]
    private readonly InternalStructure _internalStructure;

    [NotNull]
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;

    /// <summary>
    /// Declared by PutArgumentOnStack and read again by PickUpArgumentFromStackIfNeed, so both work
    /// on the same generated structure.
    /// </summary>
    private LocalBuilder? _generatedStructure;

    internal RefNotBlittableStructArgument(int argumentIndex,
                                           [NotNull] Type originalStructureType,
                                           [NotNull] InternalStructGenerator structGenerator,
                                           [NotNull] IArxStringUtils arxStringUtils,
                                           [NotNull] ArxArrayUtilsInfoField arxArrayUtilsInfoField,
                                           [NotNull] InteropAssemblyGenerator interopAssemblyGenerator)
    {
        ThrowIf.Argument.IsNull(originalStructureType, nameof(originalStructureType));
        ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));
        ThrowIf.Argument.IsNull(arxArrayUtilsInfoField, nameof(arxArrayUtilsInfoField));

        _argumentIndex = argumentIndex;

        var fields = originalStructureType.GetFields(BindingFlags.Public | BindingFlags.Instance);

        _internalStructureFields = InternalStructureHelper.GetInternalStructureFields(fields, arxStringUtils, arxArrayUtilsInfoField, structGenerator, interopAssemblyGenerator);

        var lightFields = _internalStructureFields.Select(f => f.FieldInfo).ToList();
        _internalStructure = new InternalStructure(structGenerator, originalStructureType, fields, lightFields);
        // The argument is a pointer to the generated type, matching the local's address pushed at
        // the end of PutArgumentOnStack.
        ArgumentType = _internalStructure.GeneratedType.MakePointerType();
    }

    /// <inheritdoc />
    public Type ArgumentType { get; }

    /// <inheritdoc />
    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));

        _generatedStructure = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);

        ilGenerator.Emit(OpCodes.Ldloca_S, _generatedStructure);
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.GeneratedType);

        var originalStructureLocal = ilGenerator.DeclareLocal(_internalStructure.OriginalType);

        // The argument is copied into a local of the original type, which the field wrappers then
        // read from.
        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ILCodeHelper.Stloc(ilGenerator, originalStructureLocal);

        // fieldIndex addresses the wrappers, OriginalFields and GeneratedFields in step. Each
        // iteration pushes the destination address, lets the wrapper push the converted value, and
        // stores it with Stfld.
        for (var fieldIndex = 0; fieldIndex < _internalStructureFields.Count; fieldIndex++)
        {
            var internalField = _internalStructureFields[fieldIndex];
            var originalFieldInfo = _internalStructure.OriginalFields[fieldIndex];
            var generatedFieldInfo = _internalStructure.GeneratedFields[fieldIndex];

            ilGenerator.Emit(OpCodes.Ldloca_S, _generatedStructure);

            internalField.PutFieldOnStack(ilGenerator, originalStructureLocal, originalFieldInfo);

            ilGenerator.Emit(OpCodes.Stfld, generatedFieldInfo);
        }

        // The local's address is the value passed; the local lives for the rest of the emitted
        // method, where PickUpArgumentFromStackIfNeed reaches it again.
        ilGenerator.Emit(OpCodes.Ldloca_S, _generatedStructure);
    }

    /// <inheritdoc />
    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        ThrowIf.Field.IsNull(_generatedStructure, nameof(_generatedStructure));

        // Each wrapper receives its generated field and the same local that was passed, and
        // decides from them what cleanup IL to emit.
        for (var fieldIndex = 0; fieldIndex < _internalStructureFields.Count; fieldIndex++)
        {
            var internalField = _internalStructureFields[fieldIndex];
            var generatedFieldInfo = _internalStructure.GeneratedFields[fieldIndex];

            internalField.DeleteFieldIfNeed(ilGenerator, generatedFieldInfo, _generatedStructure);
        }
    }
}
