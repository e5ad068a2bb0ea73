/*
 * Builds public value types with sequential layout from name/type pairs inside a shared dynamic
 * module, and caches each finished type by its full name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.Generators;

internal sealed class InternalStructGenerator
{
	private readonly string _assemblyName;
	private readonly Dictionary<string, Type> _structCache = new();
	private readonly ModuleBuilder _moduleBuilder;

	internal InternalStructGenerator(string assemblyName, ModuleBuilder moduleBuilder)
	{
		Guard.ThrowIf.Argument.IsNull(assemblyName);
		Guard.ThrowIf.Argument.IsNull(moduleBuilder);

		_assemblyName = assemblyName;
		_moduleBuilder = moduleBuilder;
	}

	internal Type GenerateInternalStruct(string structName, IEnumerable<LightFieldInfo> fields)
	{
		Guard.ThrowIf.Argument.IsNull(structName);
		Guard.ThrowIf.Argument.IsNull(fields);

		var fullName = GetInternalStructName(structName);
		// The cache is keyed by name only, so a second call with the same struct name returns the
		// first type even when its field list differs.
		if(_structCache.TryGetValue(fullName, out var existingStructureType))
		{
			return existingStructureType;
		}

		// SequentialLayout keeps the fields in the order the enumeration yields them, and the
		// struct's memory layout follows that order.
		var typeBuilder = _moduleBuilder.DefineType(fullName,
			TypeAttributes.Public | TypeAttributes.SequentialLayout | TypeAttributes.Sealed | TypeAttributes.UnicodeClass | TypeAttributes.BeforeFieldInit, typeof(ValueType));

		foreach(var field in fields)
		{
			typeBuilder.DefineField(field.Name, field.Type, FieldAttributes.Public);
		}

		var structureType = typeBuilder.CreateType();
		_structCache.Add(fullName, structureType);

		return structureType;
	}

	/// <summary>
	/// With assembly name "CppInterop" and struct name "Point", this gives
	/// "CppInterop.__Internal.Point".
	/// </summary>
	private string GetInternalStructName(string structName) => $"{_assemblyName}.__Internal.{structName}";
}
