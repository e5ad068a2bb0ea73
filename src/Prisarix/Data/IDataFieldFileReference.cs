using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.Data;

/// <summary>
/// Представляет интерфейс - Ссылка на файл.
/// </summary>
public interface IDataFieldFileReference : IDataField
{
    /// <summary>
    /// A flag that tells whether the referenced file path is fixed.
    /// </summary>
    bool IsFixedPath { get; set; }
}
