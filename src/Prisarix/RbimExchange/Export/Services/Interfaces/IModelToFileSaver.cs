/*
 * Declares saving a model, passed as a string, to a file path.
 */
namespace Prisarix.RbimExchange.Export.Services.Interfaces
{
    public interface IModelToFileSaver
    {
        void Save(string model, string filePath);
    }
}
