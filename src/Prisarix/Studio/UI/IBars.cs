using System.Collections;

namespace Prisarix.Studio.UI
{
    /// <summary>
    /// Command bars, looked up by name; Count gives their number.
    /// </summary>
    public interface IBars : IEnumerable
    {
        /// <summary>
        /// Возвращает панель по имени.
        /// </summary>
        ICommandBar this[string name] { get; }

        int Count { get; }
    }
}
