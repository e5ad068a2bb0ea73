/*
 * Collection of configs reachable by position or by config name, with Add and a name check.
 */
using System.Collections;

namespace Prisarix.Studio.Core;

public interface IConfigCollection : ICollection
{
    void Add(IConfig config);
    bool ContainsName(IConfig searchConfig);
    IConfig this[string configName] { get; }
    IConfig this[int index] { get; }
}
