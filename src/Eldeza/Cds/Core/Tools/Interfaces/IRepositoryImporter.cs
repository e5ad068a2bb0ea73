/*
 * Contract to import data into a concurrent repository from a file path or a stream, reporting
 * through IResultOutput.
 */
using System.IO;
using Evos.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IRepositoryImporter
    {
        void ImportFromFolder(IResultOutput output, IConcurrentRepository repository, string serializedFilePath);

        void ImportFromStream(IResultOutput output, IConcurrentRepository repository, Stream stream);
    }
}
