/*
 * Creates one private ArxArrayUtils field on a type under construction for each distinct
 * array-marshaling attribute, and caches it so that later requests with the same attribute reuse
 * that field. Callers read the collected fields back through GetArrayUtilsFields once all requests
 * are made.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.Factories
{
	internal sealed class ArxArrayUtilsInfoField
	{
		private readonly TypeBuilder _typeBuilder;
		private readonly Dictionary<MarshalAsPrisarixArrayAttribute, FieldBuilder> _utilsFields = new();

		internal ArxArrayUtilsInfoField(TypeBuilder typeBuilder)
		{
			Guard.ThrowIf.Argument.IsNull(typeBuilder);

			_typeBuilder = typeBuilder;
		}

		internal FieldBuilder GetArxArrayUtilsField(MarshalAsPrisarixArrayAttribute attribute)
		{
			Guard.ThrowIf.Argument.IsNull(attribute);

			// On a hit the field defined earlier is returned, so DefineField runs only once per
			// distinct attribute and no field is declared twice.
			if (_utilsFields.TryGetValue(attribute, out var utilsField))
			{
				return utilsField;
			}

			var utilsFieldName = GenerateFieldName(attribute);
			utilsField = _typeBuilder.DefineField(utilsFieldName, typeof(ArxArrayUtils), FieldAttributes.Private);
			_utilsFields.Add(attribute, utilsField);

			return utilsField;
		}

		/// <summary>
		/// Returns the live dictionary, so fields added after this call also show up through the
		/// returned view.
		/// </summary>
		internal IReadOnlyDictionary<MarshalAsPrisarixArrayAttribute, FieldBuilder> GetArrayUtilsFields() => _utilsFields;

		private static string GenerateFieldName(MarshalAsPrisarixArrayAttribute fieldInitializer)
		{
			// For example, NativeArrayType Int, LibraryName "Core.dll", CreatingMethod New and
			// DeletingMethod Free give "_arxArrayUtils_Int_Core_dll_New_Free".
			var utilsFieldName = "_arxArrayUtils"
								 + $"_{fieldInitializer.NativeArrayType}"
								 + "_"
								 + fieldInitializer.LibraryName.Replace('.', '_')
								 + "_"
								 + fieldInitializer.CreatingMethod
								 + "_"
								 + fieldInitializer.DeletingMethod;

			return utilsFieldName;
		}
	}
}
