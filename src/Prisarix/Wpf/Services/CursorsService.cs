/*
 * Swaps the WPF override cursor for the duration of a using block. SetCursor saves the current
 * override on a stack and installs the new one, and Dispose on the returned object restores the
 * saved one, so nested calls unwind in reverse order. Both steps are skipped in silent mode or off
 * the GUI thread.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Prisarix.Utils;
using System;
using Cursors = Prisarix.Utils.Cursors;


namespace Prisarix.Wpf.Services
{
    /// <summary>
    /// Сервис курсоров.
    /// </summary>    
    [Component]
    internal class CursorsService : ICursor, IDisposable
    {
        private readonly Stack<Cursor> _cursorStack = new Stack<Cursor>();

        /// <summary>
        /// Устанавливает текущий системный курсор
        /// </summary>
        public IDisposable SetCursor(Cursors cursor)
        {
            if (!IsNeedToChangeCursor())
            {
                return this;
            }
            _cursorStack.Push(Mouse.OverrideCursor);
            Mouse.OverrideCursor = GetCursor(cursor);
            return this;
        }

        /// <summary>
        /// Only Wait maps to a cursor; any other value yields null, which clears the override.
        /// </summary>
        private Cursor GetCursor(Cursors cursor)
        {
            if (cursor == Cursors.Wait)
            {
                return System.Windows.Input.Cursors.Wait;
            }
            return null;
        }

        private void ResetCursor()
        {
            // With an empty stack the override is cleared rather than throwing.
            Mouse.OverrideCursor = _cursorStack.Count == 0 ? null : _cursorStack.Pop();
        }

        public void Dispose()
        {
            if (IsNeedToChangeCursor())
            {
                ResetCursor();
            }
        }

        private static bool IsNeedToChangeCursor()
        {
            return !CwPlatform.Silent && CwPlatform.IsGuiThread;
        }
    }
}
