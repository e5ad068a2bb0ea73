/*
 * Keeps AvalonDock document tabs and the application's views in step. Opening a view reuses an
 * open one with the same document and view type, or creates the view, wraps it in a tab in a
 * chosen pane and records the tab with a title listener. The active view is never set directly: it
 * follows the manager's ActiveContentChanged, which raises ActiveViewChanged. When the manager
 * reports a closed tab, every record of its view is dropped and disposal is queued on the
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AvalonDock;
using AvalonDock.Layout;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.UI.Controls;

/// <summary>
/// <see cref="IBrowser" /> realized on AvalonDock's document panes.
/// </summary>
internal sealed class DocumentHost : IBrowser, IControl
{
	private readonly DockingManager _manager;
	/// <summary>
	/// Maps each open view to its tab and title listener; views are found here by document, tab or
	/// content.
	/// </summary>
	private readonly Dictionary<IView, OpenedView> _opened = [];
	private readonly ViewList _views = [];

	/// <summary>
	/// Written only when active content changes, and cleared when its view closes.
	/// </summary>
	private IView _activeView;

	public DocumentHost(DockingManager manager)
	{
		Guard.ThrowIf.Argument.IsNull(manager);
		_manager = manager;
		_manager.DocumentClosed += (_, e) => OnClosed(e.Document);
		_manager.ActiveContentChanged += (_, _) => OnActiveContentChanged();
	}

	public bool Enabled { get; set; } = true;

	public bool Visible { get; set; } = true;

	/// <inheritdoc />
	public event EventHandler ActiveViewChanged;

	public IViews Views => _views;

	public IView ActiveView
	{
		get => _activeView;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			SelectView(value);
		}
	}

	public IDocument ActiveDocument
	{
		get => _activeView?.Document;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			// Takes the first open view of that document when several view types are open; an
			// unopened document is ignored.
			var view = _opened.Keys.FirstOrDefault(view => view.Document == value);
			if (view is not null)
			{
				SelectView(view);
			}
		}
	}

	public string Name { get; set; }

	public string Text { get; set; }

	public System.Drawing.Point Location { get; set; }

	public System.Drawing.Size Size { get; set; }

	public object ParentControl
	{
		set { }
	}

	public void Show() => Visible = true;

	public void Hide() => Visible = false;

	public IView OpenView(IDocument document)
	{
		Guard.ThrowIf.Argument.IsNull(document);
		return OpenView(document, document.DocType.DefaultViewType);
	}

	public IView OpenView(IDocument document, IViewType type)
	{
		Guard.ThrowIf.Argument.IsNull(document);
		Guard.ThrowIf.Argument.IsNull(type);
		// Reuse needs both the same document and a runtime type equal to type.Object, so one
		// document can have one tab per view type.
		var existing = _opened.Keys.FirstOrDefault(view => view.Document == document && view.GetType() == type.Object);
		if (existing is not null)
		{
			SelectView(existing);
			return existing;
		}
		var view = type.CreateInstance(document);
		var tab = new LayoutDocument { Title = document.Text, Content = DockContent.Wrap(view), CanFloat = false };
		// Chosen before registration so the new tab joins the active view's pane.
		var pane = TargetPane();
		_views.Add(view);
		_opened[view] = new OpenedView(tab, new TitleListener(tab, document));
		pane.Children.Add(tab);
		tab.IsSelected = true;
		// Activating the tab lets OnActiveContentChanged update the active view and raise the
		// event.
		tab.IsActive = true;
		return view;
	}

	public void SelectView(IView view)
	{
		Guard.ThrowIf.Argument.IsNull(view);
		// Unlike the ActiveDocument setter, an unknown view throws instead of being ignored.
		if (!_opened.TryGetValue(view, out var opened))
		{
			throw new ArgumentException("The view is not open in the manager", nameof(view));
		}
		view.OnActivate();
		opened.Tab.IsSelected = true;
		opened.Tab.IsActive = true;
	}

	public void CloseView(IView view)
	{
		Guard.ThrowIf.Argument.IsNull(view);
		if (_opened.TryGetValue(view, out var opened))
		{
			opened.Tab.Close();
		}
	}

	private LayoutDocumentPane TargetPane()
	{
		// Order: the active view's pane, then the layout's first document pane, then a new pane
		// added to the root panel.
		if (_activeView is not null && _opened.TryGetValue(_activeView, out var active) && active.Tab.Parent is LayoutDocumentPane pane)
		{
			return pane;
		}
		var existing = _manager.Layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault();
		if (existing is not null)
		{
			return existing;
		}
		var fresh = new LayoutDocumentPane();
		_manager.Layout.RootPanel.Children.Add(fresh);
		return fresh;
	}

	private void OnClosed(LayoutDocument tab)
	{
		// Tabs not registered here yield a null key and are skipped.
		var view = _opened.FirstOrDefault(pair => pair.Value.Tab == tab).Key;
		if (view is null)
		{
			return;
		}
		// Detaching stops the document's Text changes from reaching a closed tab.
		_opened[view].Title.Detach();
		_opened.Remove(view);
		_views.Remove(view);
		((ViewList)view.Document.Views).Remove(view);
		if (_activeView == view)
		{
			_activeView = null;
		}
		var content = tab.Content;
		// Disposal runs later on the dispatcher, after this handler has returned.
		_manager.Dispatcher.BeginInvoke(() =>
		{
			(content as IDisposable)?.Dispose();
			(view as IDisposable)?.Dispose();
		});
	}

	private void OnActiveContentChanged()
	{
		// Matches on wrapped content, which the manager reports; unknown content or the current
		// view raises nothing.
		var view = _opened.FirstOrDefault(pair => pair.Value.Tab.Content == _manager.ActiveContent).Key;
		if (view is null || view == _activeView)
		{
			return;
		}
		_activeView = view;
		ActiveViewChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// A view's tab and its title subscription.
	/// </summary>
	private sealed record OpenedView(LayoutDocument Tab, TitleListener Title);

	/// <summary>
	/// Keeps a tab's title in step with its document's name.
	/// </summary>
	private sealed class TitleListener : ICwWeakEventListener
	{
		private readonly LayoutDocument _tab;
		private readonly IDocument _document;

		public TitleListener(LayoutDocument tab, IDocument document)
		{
			Guard.ThrowIf.Argument.IsNull(tab);
			Guard.ThrowIf.Argument.IsNull(document);
			_tab = tab;
			_document = document;
			// Listens only for Text changes until Detach is called.
			CwPropertyChangedEventManager.AddListener(document, this, nameof(IItem.Text));
		}

		public void Detach() => CwPropertyChangedEventManager.RemoveListener(_document, this, nameof(IItem.Text));

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Returning false reports the event as not handled by this listener.
			if (managerType != typeof(CwPropertyChangedEventManager) || e is not PropertyChangedEventArgs)
			{
				return false;
			}
			_tab.Title = _document.Text;
			return true;
		}
	}
}
