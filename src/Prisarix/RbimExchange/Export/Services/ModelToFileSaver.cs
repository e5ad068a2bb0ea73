/*
 * Writes an already serialized model string to the given path with File.WriteAllText, which
 * replaces any existing file. Null arguments are rejected first.
 */
namespace Prisarix.RbimExchange.Export.Services
{
    using System.IO;

    using Guard;

    using Interfaces;

    public sealed class ModelToFileSaver : IModelToFileSaver
    {
        public void Save(string model, string filePath)
        {
            ThrowIf.Argument.IsNull(model, nameof(model));
            ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            File.WriteAllText(filePath, model);
        }
    }
}
