/*
 * Hosts document views as tabs in one tab control and keeps a list of open views in step with the
 * tab pages. Each tab page carries its view in Tag, and that is how pages and views are matched.
 * Create must run before any other member, because it builds the tab control that every other
 * method uses. OpenView and CloseView move their work to the UI thread with Invoke when called
 * from another thread. Selection changes set the active view and push its document and undo
 * context to the studio singleton, and each tab title follows its document's Text property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Forms.Browser;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using BrowserTabPage = Prisarix.Studio.Forms.Browser.TabPage;
using TabControl = Prisarix.Studio.Forms.Browser.TabControl;

namespace Prisarix.Studio.UI.Controls
{
    internal class Browser : UserControl, IBrowser, IControl
    {
        private readonly Container components;
        private readonly ViewList _Views = new ViewList();
        /// <summary>
        /// Only OnActiveViewChanged writes this field; setting ActiveView goes through SelectView
        /// and never assigns it directly.
        /// </summary>
        private IView _ActiveView;
        /// <summary>
        /// Null until Create runs, and most members use it without a check.
        /// </summary>
        private TabControl _Browser;
        private delegate void CloseViewDelegate(IView view);
        private delegate IView OpenViewDelegate(IDocument doc, IViewType type);

        public Browser()
        {
            InitializeComponent();
        }
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }
        #region IBrowser Members
        public void Create()
        {
            _Browser = new TabControl();
            _Browser.Dock = DockStyle.Fill;
            _Browser.IDEPixelBorder = false;
            _Browser.ClosePressed += OnViewClose;
            _Browser.SelectionChanged += OnActiveViewChanged;
            // The control stays hidden while it has no tabs; OpenView_ shows it, and OnViewClose
            // and OnActiveViewChanged hide it again.
            _Browser.Visible = false;
            Controls.Add(_Browser);
        }
        public IViews Views => _Views;
        public IView ActiveView
        {
            get => _ActiveView;
            set => SelectView(value);
        }
        public IDocument ActiveDocument
        {
            get => ActiveView?.Document;
            // Picks the first view in list order whose document is the given one; if none matches,
            // the active view stays as it was.
            set
            {
                foreach (IView view in Views)
                    if (view.Document == value)
                    {
                        ActiveView = view;
                        break;
                    }
            }
        }
        /// <summary>
        /// Throws if the view is not one of this browser's views. The view's OnActivate runs before
        /// its tab is selected; if no tab carries the view, only OnActivate happens.
        /// </summary>
        public virtual void SelectView(IView view)
        {
            if (!_Views.Contains(view))
                throw new Exception("not this view");
            view.OnActivate();
            foreach (BrowserTabPage page in _Browser.TabPages)
            {
                if (page.Tag != view)
                    continue;
                _Browser.SelectedTab = page;
                break;
            }
        }
        public virtual IView OpenView(IDocument doc)
        {
            // Uses the default view type of the document's type.
            return OpenView(doc, doc.DocType.DefaultViewType);
        }
        public virtual IView OpenView(IDocument doc, IViewType type)
        {
            // Off the UI thread the call is marshalled with Invoke and blocks until OpenView_
            // returns, and the boxed result is cast back to IView.
            if (InvokeRequired)
            {
                var d = new OpenViewDelegate(OpenView_);
                return Invoke(d, doc, type) as IView;
            }
            return OpenView_(doc, type);
        }

        /// <summary>
        /// An existing view is reused when it belongs to the same document and its runtime type
        /// equals type.Object; it is selected and returned, and nothing new is created.
        /// </summary>
        private IView OpenView_(IDocument doc, IViewType type)
        {
            foreach (var view in _Views)
            {
                if (view.Document != doc || view.GetType() != type.Object)
                    continue;
                SelectView(view);
                return view;
            }
            var newView = type.CreateInstance(doc);

            // The tab control is shown before the first page is added, because it stays hidden
            // while empty.
            if (!_Browser.Visible)
                _Browser.Visible = true;
            BrowserTabPage page = null;
            // CreateInstance may return a view that is already in the list; then no second page is
            // made, and the existing page that carries it is selected.
            if (!_Views.Contains(newView))
            {
                page = new TabPage(newView);
                _Browser.TabPages.Add(page);
                _Views.Add(newView);
            }
            else
            {
                foreach (BrowserTabPage tabPage in _Browser.TabPages)
                {
                    if (tabPage.Tag != newView)
                        continue;
                    page = tabPage;
                    break;
                }
            }
            if (page != null)
                _Browser.SelectedTab = page;
            return newView;
        }
        public void CloseView(IView view)
        {
            if (InvokeRequired)
            {
                var d = new CloseViewDelegate(CloseView_);
                Invoke(d, view);
            }
            else
                CloseView_(view);
        }
        /// <summary>
        /// Removes the view from this browser's list, from its tab page and from its document's
        /// view list, then disposes the page and the view. The document's Views must be a ViewList
        /// or the cast throws; a view with no tab page is still removed and disposed.
        /// </summary>
        private void CloseView_(IView view)
        {
            BrowserTabPage page = null;
            foreach (BrowserTabPage _page in _Browser.TabPages)
            {
                if (_page.Tag != view)
                    continue;
                page = _page;
                break;
            }
            _Views.Remove(view);
            if (page != null)
            {
                _Browser.TabPages.Remove(page);
                page.Dispose();
            }
            ((ViewList)view.Document.Views).Remove(view);
            ((Control)view).Dispose();
        }
        #endregion
        public object ParentControl
        {
            set =>Parent = (Control)value;
        }
        private void InitializeComponent()
        {
            Name = "Browser";
            Size = new System.Drawing.Size(528, 376);
        }
        /// <summary>
        /// Closes the view of the currently selected tab, since the event names no tab; the tab
        /// control is hidden once no tab is left selected.
        /// </summary>
        private void OnViewClose(object sender, EventArgs e)
        {
            var view = _Browser.SelectedTab.Tag as IView;
            CloseView(view);
            if (_Browser.SelectedTab == null)
            {
                _Browser.Visible = false;
            }
        }
        /// <summary>
        /// When the control is hidden or nothing is selected, the active view is cleared and the
        /// control hidden. A Tag that is not an IView also gives a null active view, and the
        /// studio's active item and undo context then stay as they were.
        /// </summary>
        private void OnActiveViewChanged(object sender, EventArgs e)
        {
            if (_Browser.Visible && _Browser.SelectedTab != null)
            {
                var view = _Browser.SelectedTab.Tag as IView;
                _ActiveView = view;
            }
            else
            {
                _ActiveView = null;
                _Browser.Visible = false;
            }
            if (_ActiveView != null)
            {
                Prisarix.Studio.Core.Studio.Instance.ActiveItem = _ActiveView.Document;
                Prisarix.Studio.Core.Studio.Instance.SetUndoContext(_ActiveView);
            }
        }
        #region Implementation of IControl
        Point IControl.Location
        {
            get => Location;
            set => Location = value;
        }
        Size IControl.Size
        {
            get => Size;
            set => Size = value;
        }
        string IControl.Name
        {
            get => Name;
            set => Name = value;
        }
        Boolean IControl.Enabled
        {
            get => Enabled;
            set => Enabled = value;
        }
        Boolean IControl.Visible
        {
            get => Visible;
            set => Visible = value;
        }

        void IControl.Show()
        {
            Show();
        }

        void IControl.Hide()
        {
            Hide();
        }
        #endregion
        /// <summary>
        /// Tab page that shows a view as its content, keeps the view in Tag for lookup, and
        /// retitles itself when the document's Text changes.
        /// </summary>
        private class TabPage : BrowserTabPage, ICwWeakEventListener
        {
            private readonly IView view;
            /// <summary>
            /// Returns true for any PropertyChangedEventArgs delivered by
            /// CwPropertyChangedEventManager, but only a Text change updates the title; other
            /// managers or argument types return false.
            /// </summary>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (managerType == typeof(CwPropertyChangedEventManager))
                {
                    if (e is PropertyChangedEventArgs args)
                    {
                        if (args.PropertyName == "Text")
                        {
                            Document_TextChanged();
                        }
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// The view must be a Control because it becomes the page content. Its document must
            /// implement INotifyPropertyChanged or the registration cast throws, and the
            /// registration covers only the "Text" property.
            /// </summary>
            public TabPage(IView view) : base(view.Document.Text, (Control)view)
            {
                this.view = view;
                Tag = view;
                CwPropertyChangedEventManager.AddListener((INotifyPropertyChanged) view.Document, this, "Text");
            }
            private void Document_TextChanged()
            {
                Title = view.Document.Text;
            }
        }
    }
}
