using System;

namespace Prisarix.NativeWrappersGenerator.Model.Generator;

/// <summary>
/// Gives the implementation type that wraps the native component behind a public interface
/// marked as a native component.
/// </summary>
public interface IInteropAssemblyGenerator
{
	/// <summary>
	/// The implementation type for the interface; the same type on every call for one interface.
	/// </summary>
	Type GenerateType(Type interfaceType);

	/// <summary>
	/// Writes the generated types out, when the generator keeps them in an assembly of its own.
	/// </summary>
	void SaveAssembly();
}
