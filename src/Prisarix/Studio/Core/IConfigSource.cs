/*
 * Holds a config collection and can merge another source into it, save or save all.
 */
namespace Prisarix.Studio.Core;

public interface IConfigSource
{
    IConfigCollection Configs { get; }

    bool IsReadOnly { get; }

    void Merge(IConfigSource source);

    void Save();

    void SaveAll();
}
