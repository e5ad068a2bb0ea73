/*
 * Translates the fields of a managed structure into descriptions of the matching native
 * structure's fields, one IInternalField per input field and in the same order. Each field is
 * classified by its type in a fixed order: string, bool, array, enum, then any other blittable
 * type. Any field that none of these accept throws. The structGenerator is handed on only to
 * non-blittable ArxArray fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.ArrayOfStructureField;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out
{
	internal static unsafe class ArrayInternalStructureHelper
	{
		/// <summary>
		/// Returns a new list, and an empty input gives an empty list. The first unsupported field
		/// throws, so a partial result is never returned.
		/// </summary>
		internal static IReadOnlyList<IInternalField> GetInternalStructureFields(
			IEnumerable<FieldInfo> originalFields, InternalStructGenerator structGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(originalFields, nameof(originalFields));
			Guard.ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));
			
			List<IInternalField> result = new List<IInternalField>();
			
			foreach (FieldInfo field in originalFields)
			{
				// A string field must say how it is laid out natively; a string without
				// MarshalAsPrisarixStringAttribute, or with another string type, throws rather
				// than guessing.
				if (field.FieldType == typeof(string))
				{
					// A missing attribute leaves nativeStringType null, which falls to the default
					// case just as an unknown value does.
					NativeStringType? nativeStringType = field.GetCustomAttribute<MarshalAsPrisarixStringAttribute>()?.NativeStringType;
					switch (nativeStringType)
					{
						case NativeStringType.ArxString:
							ArxStringInternalField arxStringInternalField = new ArxStringInternalField(
								new LightFieldInfo(field.Name, typeof(ArxStringInterop)));
							result.Add(arxStringInternalField);
							break;
						
						case NativeStringType.LpwStr:
							LpwStrInternalField lpwStrInternalField = new LpwStrInternalField(
								new LightFieldInfo(field.Name, typeof(char *)));
							result.Add(lpwStrInternalField);
							break;
						
						default:
							throw new NotSupportedException(
								"MarshalAsPrisarixStringAttribute attribute didn't specified or incorrect on a string parameter");
					}
				}
				else if (field.FieldType == typeof(bool))
				{
					// A bool is described as a one-byte native field.
					BoolInternalField boolInternalField = new BoolInternalField(
						new LightFieldInfo(field.Name, typeof(byte)));
					result.Add(boolInternalField);
				}
				else if (field.FieldType.IsArray)
				{
					MarshalAsPrisarixArrayAttribute? arrayAttribute = field.GetCustomAttribute<MarshalAsPrisarixArrayAttribute>();
					if (arrayAttribute is null)
					{
						throw new NotSupportedException(
							"MarshalAsPrisarixArrayAttribute attribute didn't specified on an array parameter " +
							field.FieldType.Name);
					}
					
					// Every supported array field takes an ArxArrayInterop slot in the native
					// structure, whatever its element type; only the IInternalField wrapper
					// differs.
					LightFieldInfo structFieldInfo = new LightFieldInfo(field.Name, typeof(ArxArrayInterop));
					if (arrayAttribute.NativeArrayType == NativeArrayType.ArxArray)
					{
						IInternalField internalField;
						// BlittableHelper judges the array type itself. A non-blittable array also
						// receives structGenerator.
						if (BlittableHelper.IsBlittable(field.FieldType))
						{
							internalField = new BlittableArxArrayInternalField(
								structFieldInfo, field.FieldType);
						}
						else
						{
							internalField = new NotBlittableArxArrayInternalField(
								structFieldInfo, field.FieldType, structGenerator);
						}
						result.Add(internalField);
					}
					else if (arrayAttribute.NativeArrayType == NativeArrayType.ArxStringArray)
					{
						// Only string[] qualifies; for example, a string[][] or an int[] marked
						// ArxStringArray throws here.
						if (field.FieldType != typeof(string).MakeArrayType())
						{
							throw new NotSupportedException($"Type {field.FieldType} isn't ArxArray of ArxString");
						}
						StringArxArrayInternalField stringArxArrayInternalField = new StringArxArrayInternalField(structFieldInfo);
						result.Add(stringArxArrayInternalField);
					}
					else
					{
						throw new NotSupportedException("MarshalAsPrisarixArrayAttribute attribute didn't specified or specified incorrect on a array field " + field.FieldType.Name);
					}
				}
				else if (field.FieldType.IsEnum)
				{
					// Enums are checked before the general blittable test and are always declared
					// as a native int field.
					PrimitiveTypeInternalField primitiveTypeInternalField = new PrimitiveTypeInternalField(
						new LightFieldInfo(field.Name, typeof(int)));
					result.Add(primitiveTypeInternalField);
				}
				else if (BlittableHelper.IsBlittable(field.FieldType))
				{
					// Any other blittable field keeps its own managed type in the native layout;
					// for example, an int stays int and a double stays double.
					PrimitiveTypeInternalField primitiveTypeInternalField = new PrimitiveTypeInternalField(
						new LightFieldInfo(field.Name, field.FieldType));
					result.Add(primitiveTypeInternalField);
				}
				else
				{
					// Reached for any field type that BlittableHelper rejects and that none of the
					// branches above handled; it throws a plain Exception rather than
					// NotSupportedException.
					throw new Exception("Struct field isn't blittable");
				}
			}

			return result;
		}
	}
}
