// Stands in for the CAD host's document API (HostMgd.ApplicationServices): only the members the chat palette calls.
// The stand-in has one drawing open, whose command line is the process's standard output.
using System;

namespace HostMgd.ApplicationServices
{
    /// <summary>The host's application: the entry to its open drawings.</summary>
    public static class Application
    {
        /// <summary>Gets the manager of the drawings open in the host.</summary>
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    /// <summary>The drawings open in the host.</summary>
    public sealed class DocumentCollection
    {
        internal DocumentCollection()
        {
        }

        /// <summary>Gets the drawing the user works in, or <see langword="null"/> when none is open.</summary>
        public Document MdiActiveDocument { get; } = new Document();
    }

    /// <summary>A drawing open in the host.</summary>
    public sealed class Document
    {
        internal Document()
        {
        }

        /// <summary>Gets the command line of the drawing.</summary>
        public HostMgd.EditorInput.Editor Editor { get; } = new HostMgd.EditorInput.Editor();
    }
}

namespace HostMgd.EditorInput
{
    /// <summary>The command line of a drawing.</summary>
    public sealed class Editor
    {
        internal Editor()
        {
        }

        /// <summary>Writes a message to the command line; the stand-in writes it to standard output.</summary>
        /// <param name="message">The message, with the line breaks it carries.</param>
        public void WriteMessage(string message)
        {
            if (message is null)
                throw new ArgumentNullException(nameof(message));

            Console.Out.Write(message);
            Console.Out.Flush();
        }
    }
}
