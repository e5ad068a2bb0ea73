/*
 * Emits one method per interface method on a type under construction, and each method forwards its
 * call to native code through calli with the thiscall convention. Methods are collected from the
 * base interfaces, in reverse of GetInterfaces order, then from the interface itself, and are
 * numbered by position. Marshaling objects from MarshalTypeFactory push the native instance, an
 * optional return buffer, the arguments and the method pointer. After the call they handle the
 * arguments and the return value. DefineMethodOverride binds each result to its interface method.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers;
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

namespace Prisarix.NativeWrappersGenerator.Generators;

internal sealed class MethodGenerator
{
	private readonly MarshalTypeFactory _marshalTypeFactory;

	internal MethodGenerator(MarshalTypeFactory marshalTypeFactory)
	{
		Guard.ThrowIf.Argument.IsNull(marshalTypeFactory);

		_marshalTypeFactory = marshalTypeFactory;
	}

	internal void GenerateMethods(TypeBuilder typeBuilder, Type interfaceType, NativeInstance nativeInstance)
	{
		Guard.ThrowIf.Argument.IsNull(typeBuilder);
		Guard.ThrowIf.Argument.IsNull(interfaceType);
		Guard.ThrowIf.Argument.IsNull(nativeInstance);

		var methods = BuildMethods(interfaceType);

		foreach(var method in methods)
		{
			var methodBuilder = GenerateMethod(typeBuilder, method, nativeInstance);
			typeBuilder.DefineMethodOverride(methodBuilder, method.Info);
		}
	}

	private MethodBuilder GenerateMethod(TypeBuilder typeBuilder, MethodItem method, NativeInstance nativeInstance)
	{
		var nativeMethodInfo = method.Info;
		var nativeMethodParameterInfoArray = nativeMethodInfo.GetParameters();

		var methodBuilder = DefineMethodBuilder(typeBuilder, method.Name, method.ReturnType, nativeMethodParameterInfoArray);
		var ilGenerator = methodBuilder.GetILGenerator();

		var argumentArray = GetMarshalingArguments(nativeMethodParameterInfoArray, _marshalTypeFactory);
		var returnValue = _marshalTypeFactory.CreateReturnValue(method.ReturnType);

		// This push order must match the type list from GetParameterTypes: instance first, then
		// the return value if it is passed as a parameter, then each argument. The method pointer
		// goes last because calli takes it from the top of the stack.
		nativeInstance.PutInstanceOnStack(ilGenerator);
		returnValue.PutReturnValueOnStackIfNeed(ilGenerator);

		argumentArray.ForEach(a => a.PutArgumentOnStack(ilGenerator));

		nativeInstance.PutMethodOnStack(method, ilGenerator);

		var argumentArrayForCall = GetParameterTypes(nativeInstance, returnValue, argumentArray);
		var returnType = returnValue.ReturnType;
		// The call signature uses returnValue.ReturnType, the marshaled type, while the emitted
		// method itself is declared with method.ReturnType.
		ilGenerator.EmitCalli(OpCodes.Calli, CallingConvention.ThisCall, returnType, argumentArrayForCall.ToArray());

		argumentArray.ForEach(a => a.PickUpArgumentFromStackIfNeed(ilGenerator));

		returnValue.PickUpReturnValueFromStackIfNeed(ilGenerator);
		ilGenerator.Emit(OpCodes.Ret);

		return methodBuilder;
	}

	private static List<Type> GetParameterTypes(NativeInstance nativeInstance, IMarshalReturnValue returnValue, IEnumerable<IMarshalArgument> argumentArray)
	{
		// For parameters (int, string) with the return value passed as a parameter, the list is
		// [instance type, return type, int's argument type, string's argument type].
		var returnParameterTypes = new List<Type> { nativeInstance.Type };
		if(returnValue.PassReturnTypeAsParameter)
		{
			returnParameterTypes.Add(returnValue.ReturnType);
		}

		var parameterTypes = argumentArray.Select(a => a.ArgumentType);
		returnParameterTypes.AddRange(parameterTypes);

		return returnParameterTypes;
	}

	private static List<IMarshalArgument> GetMarshalingArguments(IReadOnlyList<ParameterInfo> parameterInfoArray, MarshalTypeFactory marshalTypeFactory)
	{
		var argumentArray = new List<IMarshalArgument>();
		for(var i = 0; i < parameterInfoArray.Count; i++)
		{
			var parameterInfo = parameterInfoArray[i];
			var argumentIndex = i + 1; // 0 - is instance of "this"

			var marshalArgument = marshalTypeFactory.CreateArgument(parameterInfo, argumentIndex);
			argumentArray.Add(marshalArgument);
		}

		return argumentArray;
	}

	private static IEnumerable<MethodItem> BuildMethods(Type interfaceType)
	{
		var infoCollection = GetMethods(interfaceType);
		var itemArray = new MethodItem[infoCollection.Count];

		for(var i = 0; i < infoCollection.Count; i++)
		{
			itemArray[i] = new() { Info = infoCollection[i], Index = i };
		}

		return itemArray;
	}

	private static IReadOnlyList<MethodInfo> GetMethods(Type interfaceType)
	{
		var methodInfoArray = new List<MethodInfo>();

		// Reverse yields the interfaces opposite to GetInterfaces order. The interface's own
		// methods are appended after them.
		var interfaceTypeInheritanceHierarchy = interfaceType.GetInterfaces().Reverse();
		foreach(var type in interfaceTypeInheritanceHierarchy)
		{
			var methods = type.GetMethods();
			methodInfoArray.AddRange(SortMethods(methods));
		}

		// On an interface, Type.GetMethods returns only the methods it declares, not those of its
		// base interfaces, so no method is added twice.
		var ownMethods = interfaceType.GetMethods();
		methodInfoArray.AddRange(SortMethods(ownMethods));

		return methodInfoArray;
	}

	private static IEnumerable<MethodInfo> SortMethods(IEnumerable<MethodInfo> methodInfos)
	{
		// Methods with the same name end up next to each other, and because each group is a stack
		// they come out in reverse order: Foo(int) then Foo(string) yields Foo(string), Foo(int).
		// Groups follow the dictionary's enumeration order.
		var methodStackDictionary = new Dictionary<string, Stack<MethodInfo>>();
		foreach(var method in methodInfos)
		{
			var methodName = method.Name;
			if(!methodStackDictionary.TryGetValue(methodName, out var methodStack))
			{
				methodStack = new();
				methodStackDictionary.Add(methodName, methodStack);
			}

			methodStack.Push(method);
		}

		return methodStackDictionary.Values.SelectMany(s => s);
	}

	private static MethodBuilder DefineMethodBuilder(TypeBuilder typeBuilder, string name, Type returnType, IReadOnlyList<ParameterInfo> infoArray)
	{
		var parameterTypeArray = GetParameterTypeArray(infoArray);
		// FamANDAssem (2) combined with Family (4) gives access bits 6, which is the value of
		// Public. Virtual with NewSlot gives a new vtable slot, which DefineMethodOverride binds.
		var methodBuilder = typeBuilder.DefineMethod(name,
			MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
			returnType, parameterTypeArray);

		for(var i = 0; i < infoArray.Count; i++)
		{
			var infoParameter = infoArray[i];
			// DefineParameter positions start at 1 because position 0 stands for the return value.
			methodBuilder.DefineParameter(i + 1, infoParameter.Attributes, infoParameter.Name);
		}

		methodBuilder.InitLocals = true;

		return methodBuilder;
	}

	private static Type[] GetParameterTypeArray(IReadOnlyList<ParameterInfo> infoArray)
	{
		var parameterTypeArray = new Type[infoArray.Count];

		for(var i = 0; i < infoArray.Count; i++)
		{
			parameterTypeArray[i] = infoArray[i].ParameterType;
		}

		return parameterTypeArray;
	}
}
