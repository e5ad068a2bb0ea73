/*
 * Runs undo commands and offers commit, rollback, reset, undo and redo, with CanUndo and CanRedo
 * flags.
 */
namespace Prisarix.Studio.Core;

public interface IUndoContext
{
    bool Do(IUndoCommand command);
    void Commit();
    void Rollback();
    void Reset();
    void Undo();
    void Redo();

    bool CanUndo { get; }
    bool CanRedo { get; }
}
