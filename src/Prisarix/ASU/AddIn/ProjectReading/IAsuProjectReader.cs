using System;
using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.AddIn.ProjectReading;

/// <summary>
/// Чтение модели проекта.
/// </summary>
public interface IAsuProjectReader
{
    /// <summary>
    /// Применяет функцию к проекту; без проекта возвращает <paramref name="none" />.
    /// </summary>
    T Read<T>(Func<AsuProjectModel, T> read, T none);
}
