/*
 * Supplies implementation types for public interfaces and caches each result per interface. It
 * finds them by a derived name in the already loaded assembly named Prisarix.CppInterop. The
 * constructor also prepares a run-only dynamic assembly and module carrying security and
 * unverifiable-code attributes, plus a struct generator that shares the module. GenerateNewType
 * emits such a type in that module: a public class implementing the interface, built from a native
 * instance holder, marshaling factories, generated methods and, last, a constructor.
 * GetConstructor and GetNativeField read their own per-interface caches.
 */
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers;
using Prisarix.NativeWrappersGenerator.Model.Generator;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Windows.Forms;
using IArxStringUtils = Prisarix.NativeWrappersGenerator.Utils.IArxStringUtils;

namespace Prisarix.NativeWrappersGenerator.Generators;

public sealed class InteropAssemblyGenerator : IInteropAssemblyGenerator
{
	private const string AssemblyFileName = "CppInterop.dll";
	private const string AssemblyRootNamespace = "CppInterop";
	private const string AssemblyDllName = "Prisarix.CppInterop";

	private readonly IArxStringUtils _arxStringUtils;
	private readonly AssemblyBuilder _assemblyBuilder;
	private readonly ModuleBuilder _moduleBuilder;
	private readonly InternalStructGenerator _internalStructGenerator;
	private readonly Assembly _interopAssembly;
	/// <summary>
	/// Caches keyed by interface type: GenerateType fills _generatedTypes, and GenerateNewType
	/// fills _constructors and _nativeFields.
	/// </summary>
	private readonly Dictionary<Type, Type> _generatedTypes = new();
	private readonly Dictionary<Type, FieldInfo> _nativeFields = new();
	private readonly Dictionary<Type, ConstructorInfo> _constructors = new();

	internal InteropAssemblyGenerator(IArxStringUtils arxStringUtils)
	{
		Guard.ThrowIf.Argument.IsNull(arxStringUtils);

		_arxStringUtils = arxStringUtils;
		_assemblyBuilder = CreateAssemblyBuilder();
		_moduleBuilder = CreateModuleBuilder(_assemblyBuilder);
		_internalStructGenerator = new(AssemblyRootNamespace, _moduleBuilder);

		// Construction throws when no assembly from PrisarixTypesProvider has the simple name
		// Prisarix.CppInterop, so every instance has a lookup target.
		_interopAssembly = PrisarixTypesProvider.GetAssemblies().FirstOrDefault(a => a.GetName().Name == AssemblyDllName);
		Guard.ThrowIf.Variable.IsNull(_interopAssembly);
	}

	public Type GenerateType(Type interfaceType)
	{
		Guard.ThrowIf.Argument.IsNull(interfaceType);

		ThrowIfIsNotInterface(interfaceType);
		ThrowIfInterfaceIsNotPublic(interfaceType);

		if(_generatedTypes.TryGetValue(interfaceType, out var generatedType))
		{
			return generatedType;
		}

		generatedType = GetTypeFromInteropAssembly(interfaceType);
		_generatedTypes.Add(interfaceType, generatedType);

		return generatedType;
	}

	public void SaveAssembly()
	{
	}

	internal ConstructorInfo GetConstructor(Type interfaceType)
	{
		Guard.ThrowIf.Argument.IsNull(interfaceType);

		ThrowIfIsNotInterface(interfaceType);
		ThrowIfInterfaceIsNotPublic(interfaceType);

		if(_constructors.TryGetValue(interfaceType, out var constructorInfo))
		{
			return constructorInfo;
		}

		// Success depends on the second lookup after GenerateType. If the cache still lacks the
		// interface, the exception names the type GenerateType returned.
		var generateType = GenerateType(interfaceType);
		if(_constructors.TryGetValue(interfaceType, out constructorInfo))
		{
			return constructorInfo;
		}

		throw new Exception($"Failed to get constructor from type {generateType}");
	}

	internal FieldInfo GetNativeField(Type interfaceType)
	{
		Guard.ThrowIf.Argument.IsNull(interfaceType);

		ThrowIfIsNotInterface(interfaceType);
		ThrowIfInterfaceIsNotPublic(interfaceType);

		if(_nativeFields.TryGetValue(interfaceType, out var constructorInfo))
		{
			return constructorInfo;
		}

		var generateType = GenerateType(interfaceType);
		if(_nativeFields.TryGetValue(interfaceType, out constructorInfo))
		{
			return constructorInfo;
		}

		throw new Exception($"Failed to get field with pointer to native instance from type {generateType}");
	}

	private Type GetTypeFromInteropAssembly(Type interfaceType)
	{
		var interopTypeName = GetImplementationTypeName(AssemblyRootNamespace, interfaceType);
		// Assembly.GetType returns null for an unknown name instead of throwing, so this guard
		// turns a missing implementation into an exception.
		var interopType = _interopAssembly.GetType(interopTypeName);
		Guard.ThrowIf.Variable.IsNull(interopType);

		return interopType;
	}

	private Type GenerateNewType(Type interfaceType)
	{
		try
		{
			var typeName = GetImplementationTypeName(AssemblyRootNamespace, interfaceType);
			var interfaceArray = new[] { interfaceType };

			var typeBuilder = _moduleBuilder.DefineType(typeName, TypeAttributes.Public, typeof(object), interfaceArray);
			var arxArrayUtilsInfoField = new ArxArrayUtilsInfoField(typeBuilder);
			var marshalTypeFactory = new MarshalTypeFactory(_arxStringUtils, _internalStructGenerator, arxArrayUtilsInfoField, this);
			var nativeInstance = new NativeInstance(typeBuilder, _internalStructGenerator);
			// The constructor builder and the native instance field are registered before any
			// method is generated, under the same interface key that GetConstructor and
			// GetNativeField look up.
			_constructors.Add(interfaceType, nativeInstance.ConstructorBuilder);
			_nativeFields.Add(interfaceType, nativeInstance.NativeInstanceField);

			var methodGenerator = new MethodGenerator(marshalTypeFactory);
			methodGenerator.GenerateMethods(typeBuilder, interfaceType, nativeInstance);

			// The constructor is emitted after all methods, so every ArxArrayUtils field requested
			// while marshaling method arguments is already known and gets passed in.
			var arrayUtilsFields = marshalTypeFactory.GetArrayUtilsFields();
			nativeInstance.GenerateConstructor(arrayUtilsFields);

			return typeBuilder.CreateType();
		}
		catch (Exception ex)
		{
			// Shows the full exception text in a message box, then rethrows with the original
			// stack trace kept.
			MessageBox.Show(ex.ToString());
			throw;
		}
	}

	private static ModuleBuilder CreateModuleBuilder(AssemblyBuilder assemblyBuilder)
	{
		var moduleBuilder = assemblyBuilder.DefineDynamicModule(AssemblyRootNamespace);
		var customAttributeBuilder = GetCustomAttributeBuilder();
		moduleBuilder.SetCustomAttribute(customAttributeBuilder);

		return moduleBuilder;
	}

	private static AssemblyBuilder CreateAssemblyBuilder()
	{
		// A fresh GUID as the name gives each generator instance its own dynamic assembly.
		// AssemblyBuilderAccess.Run means the assembly can be executed but not saved.
		var assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(new(Guid.NewGuid().ToString()), AssemblyBuilderAccess.Run);

		var customAttributeBuilder = GetSecurityAttributeBuilder();
		assemblyBuilder.SetCustomAttribute(customAttributeBuilder);
		return assemblyBuilder;
	}

	private static CustomAttributeBuilder GetCustomAttributeBuilder()
	{
		var parameters = new object[] { };
		var customAttributeBuilder = new CustomAttributeBuilder(UnverifiableCodeAttributeInfo.ConstructorInfo, parameters);

		return customAttributeBuilder;
	}

	private static CustomAttributeBuilder GetSecurityAttributeBuilder()
	{
		var constructorInfo = SecurityPermissionAttributeInfo.ConstructorInfo;
		// SecurityAction.Demand is the constructor argument. The single value true goes to the
		// named properties from SecurityPermissionAttributeInfo, so that array must hold exactly
		// one property for CustomAttributeBuilder to accept it.
		var constructorParameters = new object[] { SecurityAction.Demand };

		var propertyInfoArray = SecurityPermissionAttributeInfo.NamedProperties;
		var propertyValues = new object[] { true };

		var customAttributeBuilder = new CustomAttributeBuilder(constructorInfo, constructorParameters, propertyInfoArray, propertyValues);

		return customAttributeBuilder;
	}

	private static string GetImplementationTypeName(string assemblyName, Type interfaceType)
	{
		// Only the simple name is used and the namespace is dropped, so IFoo in any namespace maps
		// to "CppInterop.FooImplementation".
		var existingName = GetSubstantialName(interfaceType);
		var fullName = $"{assemblyName}.{existingName}Implementation";

		return fullName;
	}

	private static string GetSubstantialName(Type interfaceType)
	{
		var isNameInRightFormat = interfaceType.Name.StartsWith("I");
		if(!isNameInRightFormat)
		{
			return interfaceType.Name;
		}

		return interfaceType.Name.Substring(1);
	}

	private static void ThrowIfInterfaceIsNotPublic(Type interfaceType)
	{
		if(!interfaceType.IsPublic)
		{
			throw new Exception("The interface " + interfaceType.Name + " should be public");
		}
	}

	private static void ThrowIfIsNotInterface(Type interfaceType)
	{
		if(!interfaceType.IsInterface)
		{
			throw new Exception("The type " + interfaceType.Name + " should be an interface");
		}
	}
}
