using System;

namespace Prisarix.NativeWrappersGenerator.Model.Generator;

/// <summary>
/// Names, on the assembly that holds it, the builder of the native component wrapper generator;
/// the platform looks the attribute up on the loaded assemblies and makes the generator with it.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
public sealed class GeneratorBuilderAttribute : Attribute
{
	/// <param name="builderType">A type that implements <see cref="IInteropAssemblyGeneratorBuilder"/>
	/// and has a constructor without parameters.</param>
	public GeneratorBuilderAttribute(Type builderType)
	{
		BuilderType = builderType ?? throw new ArgumentNullException(nameof(builderType));
	}

	public Type BuilderType { get; }

	/// <summary>
	/// A new builder of the named type.
	/// </summary>
	public IInteropAssemblyGeneratorBuilder CreateBuilder() => (IInteropAssemblyGeneratorBuilder)Activator.CreateInstance(BuilderType);
}
