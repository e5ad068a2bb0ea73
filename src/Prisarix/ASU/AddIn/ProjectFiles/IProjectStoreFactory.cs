using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <summary>
/// Хранилище файлов проекта.
/// </summary>
public interface IProjectStoreFactory
{
    /// <summary>
    /// Хранилище открытого проекта.
    /// </summary>
    IOwnedProjectStore Open();
}
