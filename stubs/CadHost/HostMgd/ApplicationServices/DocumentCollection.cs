// Stands in for the CAD host's open drawings (HostMgd.ApplicationServices.DocumentCollection): the drawings, the
// active one and the events the parts hook. Open, Activate and Close are the host's side: the host stand-in calls
// them; each raises the event the host raises for it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace HostMgd.ApplicationServices
{
    /// <summary>Handles an event of the drawing collection.</summary>
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    /// <summary>The drawing an event of the drawing collection is about.</summary>
    public sealed class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        /// <summary>Gets the drawing the event is about.</summary>
        public Document Document { get; }
    }

    /// <summary>The drawings open in the host, in the order they were opened.</summary>
    public sealed class DocumentCollection : IEnumerable
    {
        private readonly List<Document> _documents = new List<Document>();
        private Document _active;

        internal DocumentCollection()
        {
            // The host starts with one drawing open, as the CAD program does.
            _active = new Document("Drawing1.dwg");
            _documents.Add(_active);
        }

        /// <summary>Raised after a drawing has been opened or created.</summary>
        public event DocumentCollectionEventHandler DocumentCreated;

        /// <summary>Raised before a drawing is closed, while it is still in the collection.</summary>
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;

        /// <summary>Raised after another drawing has become the active one.</summary>
        public event DocumentCollectionEventHandler DocumentActivated;

        /// <summary>Gets the drawing the user works in, or <see langword="null"/> when none is open.</summary>
        public Document MdiActiveDocument => _active;

        /// <summary>Gets the number of open drawings.</summary>
        public int Count => _documents.Count;

        /// <summary>Opens a new drawing of the given name and makes it the active one.</summary>
        /// <param name="name">The drawing's file name.</param>
        /// <returns>The drawing opened.</returns>
        public Document Open(string name)
        {
            if (name is null)
                throw new ArgumentNullException(nameof(name));

            var document = new Document(name);
            _documents.Add(document);
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(document));
            Activate(document);
            return document;
        }

        /// <summary>Makes an open drawing the active one; nothing happens for the drawing already active.</summary>
        /// <param name="document">An open drawing.</param>
        public void Activate(Document document)
        {
            if (!_documents.Contains(document))
                throw new ArgumentException("The drawing is not open.", nameof(document));
            if (ReferenceEquals(_active, document))
                return;

            _active = document;
            DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(document));
        }

        /// <summary>
        /// Closes an open drawing. When it was the active one, the drawing opened last of the others becomes active
        /// (none when it was the last).
        /// </summary>
        /// <param name="document">An open drawing.</param>
        public void Close(Document document)
        {
            if (!_documents.Contains(document))
                throw new ArgumentException("The drawing is not open.", nameof(document));

            DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(document));
            _documents.Remove(document);
            if (!ReferenceEquals(_active, document))
                return;

            _active = null;
            if (_documents.Count > 0)
                Activate(_documents[_documents.Count - 1]);
        }

        /// <summary>Enumerates the open drawings (as <see cref="Document"/>s).</summary>
        public IEnumerator GetEnumerator() => _documents.ToArray().GetEnumerator();
    }
}
