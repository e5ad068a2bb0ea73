/*
 * An ordered, untyped list of commands that allows duplicates. Remove drops only the first equal
 * entry and does nothing when there is none.
 */
using System.Collections;

namespace Prisarix.Studio.Core.UI.Commands;

sealed public class CommandList : ICommands
{
    private readonly ArrayList _list = new ArrayList();

    public ICommand this[int index] => _list[index] as ICommand;

    public int Count => _list.Count;

    public IEnumerator GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    public void Remove(ICommand command)
    {
        _list.Remove(command);
    }

    public void Add(ICommand command)
    {
        _list.Add(command);
    }
}
