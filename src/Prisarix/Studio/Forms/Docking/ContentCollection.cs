using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// The contents of a <see cref="DockingManager"/>, in the order they were added.
    /// </summary>
    public sealed class ContentCollection : IEnumerable<Content>
    {
        private readonly List<Content> _contents = new List<Content>();
        private readonly DockingManager _manager;

        internal ContentCollection(DockingManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// The number of contents.
        /// </summary>
        public int Count => _contents.Count;

        /// <summary>
        /// The content of the given title; null when there is none.
        /// </summary>
        public Content this[string title] => _contents.FirstOrDefault(c => c.Title == title);

        /// <summary>
        /// Makes a content of the control and the title and adds it; the manager does not show it
        /// until it is given a state (<see cref="DockingManager.AddContentWithState"/>).
        /// </summary>
        public Content Add(Control control, string title)
        {
            Guard.ThrowIf.Argument.IsNull(control, nameof(control));
            var content = new Content(_manager, control, title);
            _contents.Add(content);
            return content;
        }

        /// <summary>
        /// Whether the collection holds the content.
        /// </summary>
        public bool Contains(Content content) => _contents.Contains(content);

        internal void Remove(Content content) => _contents.Remove(content);

        public IEnumerator<Content> GetEnumerator() => _contents.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
