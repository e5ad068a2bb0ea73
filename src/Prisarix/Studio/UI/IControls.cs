using System.Collections;

namespace Prisarix.Studio.UI
{
    /// <summary>
    /// Controls of a command bar, in their order.
    /// </summary>
    public interface IControls : IEnumerable
    {
        int Count { get; }

        ICommandControl this[int index] { get; }
    }
}
