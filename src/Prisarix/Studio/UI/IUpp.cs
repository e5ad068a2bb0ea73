using Prisarix.Studio.Forms;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The properties pane of the main window, which shows the properties of the selected object.
	/// </summary>
	public interface IUpp
	{
		/// <summary>
		/// Shows the properties of <paramref name="obj"/>; null shows nothing. May be called from
		/// any thread.
		/// </summary>
		void Select(object obj);

		/// <summary>
		/// Reads the shown properties again.
		/// </summary>
		void Refresh();

		/// <summary>
		/// The property grid of the pane; null while the pane has none.
		/// </summary>
		IPropertyGridControl PropertyGrid { get; }
	}
}
