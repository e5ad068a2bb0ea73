using System;
using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <summary>
/// Выполняет чтение ФС проекта.
/// </summary>
public interface IAsuProjectReader
{
    /// <summary>
    /// Выполняет чтение модели ФС проекта.
    /// </summary>
    T Read<T>(Func<AsuProjectModel, T> read, T none);
}
