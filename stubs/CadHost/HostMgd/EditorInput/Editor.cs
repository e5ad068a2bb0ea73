// Stands in for a drawing's command line (HostMgd.EditorInput.Editor): its messages and its idle state. The host
// stand-in's command loop calls LeaveQuiescentState before a command runs and EnterQuiescentState after it has ended,
// as the CAD program does around each command.
using System;

namespace HostMgd.EditorInput
{
    /// <summary>The command line of a drawing.</summary>
    public sealed class Editor
    {
        internal Editor()
        {
        }

        /// <summary>Raised when the command line has become idle at its prompt (no command running).</summary>
        public event EventHandler EnteringQuiescentState;

        /// <summary>Raised when the command line leaves its idle prompt, as a command starts.</summary>
        public event EventHandler LeavingQuiescentState;

        /// <summary>Gets whether the command line is idle at its prompt; it is, until a command starts.</summary>
        public bool IsQuiescent { get; private set; } = true;

        /// <summary>Writes a message to the command line; the stand-in writes it to standard output.</summary>
        /// <param name="message">The message, with the line breaks it carries.</param>
        public void WriteMessage(string message)
        {
            if (message is null)
                throw new ArgumentNullException(nameof(message));

            Console.Out.Write(message);
            Console.Out.Flush();
        }

        /// <summary>The host's side: a command starts; raises <see cref="LeavingQuiescentState"/> when idle.</summary>
        public void LeaveQuiescentState()
        {
            if (!IsQuiescent)
                return;

            IsQuiescent = false;
            LeavingQuiescentState?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The host's side: the command has ended; raises <see cref="EnteringQuiescentState"/> unless idle.</summary>
        public void EnterQuiescentState()
        {
            if (IsQuiescent)
                return;

            IsQuiescent = true;
            EnteringQuiescentState?.Invoke(this, EventArgs.Empty);
        }
    }
}
