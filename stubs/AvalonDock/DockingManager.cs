// Stand-in for AvalonDock's DockingManager: a control that holds a layout and reports what happens to it, without drawing docked panes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using AvalonDock.Controls;
using AvalonDock.Layout;

namespace AvalonDock
{
    /// <summary>
    /// Holds the docking layout: tells when it is replaced, when a document closes and when the
    /// active content changes, and keeps a window control for each floating window of the layout.
    /// </summary>
    public class DockingManager : Control
    {
        private readonly Dictionary<LayoutFloatingWindow, LayoutFloatingWindowControl> _floatingWindows =
            new Dictionary<LayoutFloatingWindow, LayoutFloatingWindowControl>();
        private LayoutRoot _layout;
        private object _activeContent;

        public DockingManager()
        {
            Layout = new LayoutRoot();
            Loaded += (_, _) => SyncFloatingWindows();
        }

        /// <summary>Raised after <see cref="Layout"/> is replaced.</summary>
        public event EventHandler LayoutChanged;

        /// <summary>Raised after a document is closed.</summary>
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;

        /// <summary>Raised after <see cref="ActiveContent"/> changes.</summary>
        public event EventHandler ActiveContentChanged;

        /// <summary>Raised when a window control is made for a floating window.</summary>
        public event EventHandler<LayoutFloatingWindowControlCreatedEventArgs> LayoutFloatingWindowControlCreated;

        /// <summary>The layout; never null.</summary>
        public LayoutRoot Layout
        {
            get => _layout;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                if (ReferenceEquals(_layout, value))
                {
                    return;
                }
                if (_layout != null)
                {
                    _layout.Manager = null;
                    _layout.FloatingWindows.CollectionChanged -= OnFloatingWindowsChanged;
                }
                _layout = value;
                value.Manager = this;
                value.FloatingWindows.CollectionChanged += OnFloatingWindowsChanged;
                LayoutChanged?.Invoke(this, EventArgs.Empty);
                SyncFloatingWindows();
                OnActiveContentChanged(value.ActiveContent);
            }
        }

        /// <summary>Decides where shown panels go; null leaves them where they were.</summary>
        public ILayoutUpdateStrategy LayoutUpdateStrategy { get; set; }

        /// <summary>What the active layout content shows, or null.</summary>
        public object ActiveContent => _activeContent;

        /// <summary>The window controls of the layout's floating windows, made once the manager is loaded.</summary>
        public IEnumerable<LayoutFloatingWindowControl> FloatingWindows => _floatingWindows.Values.ToList();

        internal void OnActiveContentChanged(LayoutContent content)
        {
            var active = content?.Content;
            if (ReferenceEquals(_activeContent, active))
            {
                return;
            }
            _activeContent = active;
            ActiveContentChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnClosed(LayoutContent content)
        {
            if (content is LayoutDocument document)
            {
                DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(document));
            }
        }

        private void OnFloatingWindowsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SyncFloatingWindows();
        }

        /// <summary>Makes a control for each new floating window and drops those of windows gone.</summary>
        private void SyncFloatingWindows()
        {
            var windows = _layout.FloatingWindows.ToList();
            foreach (var gone in _floatingWindows.Keys.Where(window => !windows.Contains(window)).ToList())
            {
                _floatingWindows[gone].Close();
                _floatingWindows.Remove(gone);
            }
            if (!IsLoaded)
            {
                return;
            }
            foreach (var window in windows.OfType<LayoutAnchorableFloatingWindow>().Where(window => !_floatingWindows.ContainsKey(window)))
            {
                var control = new LayoutAnchorableFloatingWindowControl(window);
                _floatingWindows[window] = control;
                LayoutFloatingWindowControlCreated?.Invoke(this, new LayoutFloatingWindowControlCreatedEventArgs(control));
            }
        }
    }

    /// <summary>The document that was closed.</summary>
    public class DocumentClosedEventArgs : EventArgs
    {
        public DocumentClosedEventArgs(LayoutDocument document)
        {
            Document = document;
        }

        public LayoutDocument Document { get; }
    }

    /// <summary>The floating window control just made.</summary>
    public class LayoutFloatingWindowControlCreatedEventArgs : EventArgs
    {
        public LayoutFloatingWindowControlCreatedEventArgs(LayoutFloatingWindowControl layoutFloatingWindowControl)
        {
            LayoutFloatingWindowControl = layoutFloatingWindowControl;
        }

        public LayoutFloatingWindowControl LayoutFloatingWindowControl { get; }
    }
}
