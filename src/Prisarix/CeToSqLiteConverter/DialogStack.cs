/*
 * Implements IDialogStack as a last-in, first-out stack of window handles. GetCurrent and
 * GetOrderedWindows read it, and Push, Pop and Remove change it. An empty stack yields IntPtr.Zero
 * as the current handle, and GetMainFormApp always returns IntPtr.Zero.
 */
using System;
using System.Collections.Generic;

using Prisarix.Platform.FormExtension;

namespace Prisarix.CeToSqLiteConverter
{
    sealed class DialogStack : IDialogStack
    {
        private readonly Stack<IntPtr> _handlers = new Stack<IntPtr>();

        public void Push(IntPtr handle)
        {
            _handlers.Push(handle);
        }

        public void Pop()
        {
            // Stack<T>.Pop throws InvalidOperationException when the stack is empty.
            _handlers.Pop();
        }

        public void Remove(IntPtr handle)
        {
            DialogStackHelper.Remove(_handlers, handle);
        }

        public IntPtr GetCurrent()
        {
            return _handlers.Count == 0 ? IntPtr.Zero : _handlers.Peek();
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
            // Stack<T>.ToArray lists handles in pop order, so the most recently pushed handle
            // comes first.
            return _handlers.ToArray();
        }
    }
}
