// Stands in for a drawing open in the CAD host (HostMgd.ApplicationServices.Document): its name, its command line and
// its database.
using System;
using Teigha.DatabaseServices;

namespace HostMgd.ApplicationServices
{
    /// <summary>A drawing open in the host.</summary>
    public sealed class Document
    {
        internal Document(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        /// <summary>Gets the drawing's file name.</summary>
        public string Name { get; }

        /// <summary>Gets the command line of the drawing.</summary>
        public HostMgd.EditorInput.Editor Editor { get; } = new HostMgd.EditorInput.Editor();

        /// <summary>Gets the database that holds the drawing's objects.</summary>
        public Database Database { get; } = new Database();
    }
}
