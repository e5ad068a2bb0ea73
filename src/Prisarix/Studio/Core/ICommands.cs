/*
 * Enumerable command collection with an integer indexer and a Count.
 */
using System.Collections;

namespace Prisarix.Studio.Core;

public interface ICommands : IEnumerable
{
    ICommand this[int index] { get; }

    int Count { get; }
}
