using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Core.UI;
using Prisarix.Utils;

namespace Prisarix.Studio.Core.Core;

/// <summary>
/// Интерфейс класса для определения того, процесса выполнения команды з AutoCAD'a.
/// </summary>
public interface IActiveCommandChecker
{
    /// <summary>
    /// Возвращает true если в данный момент выполняется команда в AutoCAD'е.
    /// </summary>
    bool IsCommandActive { get; }
}
