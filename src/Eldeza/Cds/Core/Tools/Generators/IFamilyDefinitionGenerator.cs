/*
 * Contract to generate family definitions from a repository into an output directory, given a
 * common families source path and extra assemblies, reporting through IResultOutput.
 */
using System.Collections.Generic;
using Evos.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Tools.Generators
{
    public interface IFamilyDefinitionGenerator
    {
        void GenerateFamilyDefinitions(
            IResultOutput output,
            IConcurrentRepository repository,
            string outputDirectory,
            string pathToCommonFamiliesCs,
            IEnumerable<string> additionalAssembliesToLoad);
    }
}
