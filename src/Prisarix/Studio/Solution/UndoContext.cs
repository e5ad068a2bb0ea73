/*
 * Grouped undo and redo over two stacks of inverse commands, each group ended by a null marker,
 * with one marker kept at the bottom of each stack. Do runs a command and records its inverse;
 * Commit closes the group; Undo and Redo replay a whole group and push each step's inverse onto
 * the opposite stack. Example: after Reset, Do(A), Do(B) and Commit the undo stack holds null, A',
 * B', null; Undo runs B' then A'.
 */
using System;
using System.Collections;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;


namespace Prisarix.Studio.Solution
{
  public class UndoContext : IUndoContext
  {
    readonly Stack _stackUndo;
    readonly Stack _stackRedo;
    public UndoContext(int StackSize)
    {
      _stackUndo = new Stack(StackSize);
      _stackRedo = new Stack();
      Reset();
    }

    /// <summary>
    /// On failure the exception is logged, the open group is rolled back and false is returned.
    /// </summary>
    public bool Do(IUndoCommand command)
    {
      try
      {
        command.Do();
        _stackUndo.Push(command.UndoCommand);
        ResetRedoStack();
        return true;
      }
      catch (Exception ex)
      {
        ExceptionLogger.Log(ex);
        Rollback();
        return false;
      }
    }

    public void Commit()
    {
      if (_stackUndo.Peek() != null)
        _stackUndo.Push(null);
    }

    /// <summary>
    /// Runs and discards inverse commands down to the nearest marker, undoing the group not yet
    /// committed.
    /// </summary>
    public virtual void Rollback()
    {
      while (_stackUndo.Peek() != null)
      {
        var cmd = _stackUndo.Pop() as ICommand;
        cmd.Do();
      }
    }

    public void Reset()
    {
      ResetUndoStack();
      ResetRedoStack();
    }

    private void ResetUndoStack()
    {
      _stackUndo.Clear();
      _stackUndo.Push(null);
    }

    private void ResetRedoStack()
    {
      _stackRedo.Clear();
      _stackRedo.Push(null);
    }

    /// <summary>
    /// A count of 1 means only the bottom marker is left.
    /// </summary>
    public bool CanUndo
    {
      get { return (_stackUndo.Count > 1); }
    }

    public void Undo()
    {
      if (!CanUndo) return;

      if (_stackUndo.Peek() == null) _stackUndo.Pop();

      while (_stackUndo.Peek() != null)
      {
        try
        {
          var cmd = _stackUndo.Pop() as IUndoCommand;
          cmd.Do();
          _stackRedo.Push(cmd.UndoCommand);
        }
        catch (Exception ex)
        {
          ExceptionLogger.Log(ex);
          Rollback();
          return;
        }
      }
      _stackRedo.Push(null);
    }

    public bool CanRedo
    {
      get { return (_stackRedo.Count > 1); }
    }

    public void Redo()
    {
      if (!CanRedo) return;

      if (_stackRedo.Peek() == null) _stackRedo.Pop();

      while (_stackRedo.Peek() != null)
      {
        try
        {
          var cmd = _stackRedo.Pop() as IUndoCommand;
          cmd.Do();
          _stackUndo.Push(cmd.UndoCommand);
        }
        catch (Exception ex)
        {
          ExceptionLogger.Log(ex);
          Rollback();
          return;
        }
      }
      _stackUndo.Push(null);
    }
  }
}
