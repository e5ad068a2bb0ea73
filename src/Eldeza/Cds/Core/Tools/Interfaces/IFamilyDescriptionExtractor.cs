/*
 * Contract to extract family descriptions from a concurrent repository into a folder, reporting
 * through IResultOutput.
 */
using Evos.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IFamilyDescriptionExtractor
    {
        void ExtractFamiliesToFolder(
            IResultOutput output,
            IConcurrentRepository repository,
            string outputDirectory);
    }
}
