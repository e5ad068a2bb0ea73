/*
 * Keeps a last-in, first-out stack of window handles, and the top entry is treated as the current
 * dialog. Removing a handle from the middle goes through DialogStackHelper, which rebuilds the
 * stack without that handle.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Platform.FormExtension;

[Component]
[DbeDependency]
public sealed class DialogStack : IDialogStack
{
    public void Push(IntPtr handle)
    {
        _handlers.Push(handle);
    }

    public void Pop()
    {
        // Stack.Pop throws InvalidOperationException when no handle has been pushed.
        _handlers.Pop();
    }

    public void Remove(IntPtr handle)
    {
        DialogStackHelper.Remove(_handlers, handle);
    }

    /// <summary>
    /// An empty stack gives IntPtr.Zero instead of an exception.
    /// </summary>
    public IntPtr GetCurrent()
    {
        if (_handlers.Count == 0)
        {
            return IntPtr.Zero;
        }

        return _handlers.Peek();
    }

    public int Count()
    {
        return _handlers.Count;
    }

    public IntPtr GetMainFormApp()
    {
        return IntPtr.Zero;
    }

    public IReadOnlyList<IntPtr> GetOrderedWindows()
    {
        // Returns a snapshot ordered from the top (most recent) to the bottom.
        return _handlers.ToArray();
    }

    private readonly Stack<IntPtr> _handlers = new();
}

public static class DialogStackHelper
{
    /// <summary>
    /// ToArray lists the top first, so IndexOf finds the topmost copy of a duplicated handle. The
    /// other handles are pushed back from the bottom up, which keeps their order. Example:
    /// top-to-bottom C,B,A minus B gives index 1, and the code pushes A, then C.
    /// </summary>
    public static void Remove(Stack<IntPtr> handlers, IntPtr handle)
    {
        Guard.ThrowIf.Argument.IsNull(handlers, nameof(handlers));

        var stackArray = handlers.ToArray();
        var index      = Array.IndexOf(stackArray, handle);
        if (index < 0)
        {
            // A handle that is not on the stack leaves it untouched.
            return;
        }

        handlers.Clear();

        for (var i = stackArray.Length - 1; i >= 0; --i)
        {
            if (i != index)
            {
                handlers.Push(stackArray[i]);
            }
        }
    }
}
