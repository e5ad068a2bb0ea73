using Prisarix.Studio.Solution;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The document area of the main window: the views of the open documents, one of them active.
	/// </summary>
	public interface IBrowser
	{
		/// <summary>
		/// The open views.
		/// </summary>
		IViews Views { get; }

		/// <summary>
		/// The view shown in front; setting it brings that view to the front.
		/// </summary>
		IView ActiveView { get; set; }

		/// <summary>
		/// The document of the active view.
		/// </summary>
		IDocument ActiveDocument { get; set; }

		/// <summary>
		/// Brings <paramref name="view"/> to the front.
		/// </summary>
		void SelectView(IView view);

		/// <summary>
		/// Opens a view of <paramref name="doc"/> of its default view type, or brings its open view to the front.
		/// </summary>
		IView OpenView(IDocument doc);

		/// <summary>
		/// Opens a view of <paramref name="doc"/> of the view type <paramref name="type"/>, or brings its open view to the front.
		/// </summary>
		IView OpenView(IDocument doc, IViewType type);

		/// <summary>
		/// Closes <paramref name="view"/>.
		/// </summary>
		void CloseView(IView view);
	}
}
