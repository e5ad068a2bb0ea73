/*
 * Command that exposes a further IUndoCommand through its UndoCommand property.
 */
namespace Prisarix.Studio.Core;

public interface IUndoCommand : ICommand
{
    IUndoCommand UndoCommand { get; }
}
