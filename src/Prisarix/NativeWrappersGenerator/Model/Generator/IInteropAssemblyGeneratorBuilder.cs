namespace Prisarix.NativeWrappersGenerator.Model.Generator;

/// <summary>
/// Makes the generator of native component wrappers with what it needs.
/// </summary>
public interface IInteropAssemblyGeneratorBuilder
{
	IInteropAssemblyGenerator Build();
}
