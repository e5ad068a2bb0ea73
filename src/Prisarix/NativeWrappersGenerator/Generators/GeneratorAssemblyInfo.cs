using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.Model.Generator;

// The library holds the wrapper generator, so it names its builder for the platform to find.
[assembly: GeneratorBuilder(typeof(InteropAssemblyGeneratorBuilder))]
