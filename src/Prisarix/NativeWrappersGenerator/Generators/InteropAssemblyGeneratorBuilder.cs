/*
 * Creates InteropAssemblyGenerator instances. It uses a default ArxStringUtils unless one is
 * injected through the internal constructor.
 */
using IArxStringUtils = Prisarix.NativeWrappersGenerator.Utils.IArxStringUtils;
using ArxStringUtils = Prisarix.NativeWrappersGenerator.Utils.ArxStringUtils;
using Prisarix.NativeWrappersGenerator.Model.Generator;

namespace Prisarix.NativeWrappersGenerator.Generators;

public sealed class InteropAssemblyGeneratorBuilder : IInteropAssemblyGeneratorBuilder
{
	private readonly IArxStringUtils _arxStringUtils;

	public InteropAssemblyGeneratorBuilder()
	{
		_arxStringUtils = new ArxStringUtils();
	}

	internal InteropAssemblyGeneratorBuilder(IArxStringUtils arxStringUtils)
	{
		Guard.ThrowIf.Argument.IsNull(arxStringUtils);

		_arxStringUtils = arxStringUtils;
	}

	/// <summary>
	/// Each Build call returns a new generator with its own dynamic assembly and empty caches; only
	/// the string utilities are shared.
	/// </summary>
	public IInteropAssemblyGenerator Build() => new InteropAssemblyGenerator(_arxStringUtils);
}
