using System;
using System.Drawing;
using System.Windows.Forms;
using IControl = Prisarix.Platform.FormExtension.IControl;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The main window of the studio: its panes (documents, properties, output, status line),
	/// its menu and tool bars, and the dialogs shown over it.
	/// </summary>
	public interface IMainForm : IFrameOld, IWin32Window
	{
		/// <summary>
		/// The document area.
		/// </summary>
		IBrowser Browser { get; }

		/// <summary>
		/// The pane that has the focus.
		/// </summary>
		IControl ActiveWindow { get; }

		/// <summary>
		/// The properties pane; null while the window has none.
		/// </summary>
		IUpp Upp { get; }

		/// <summary>
		/// The output pane; null while the window has none.
		/// </summary>
		IOutput Output { get; }

		/// <summary>
		/// The bars (panes and tool bars) of the window.
		/// </summary>
		IBars Bars { get; }

		/// <summary>
		/// Handle of the window that owns the main window, as when the studio runs inside a host
		/// application; zero when it has no owner.
		/// </summary>
		IntPtr OwnerWindowHandle { get; set; }

		/// <summary>
		/// Sets the icon of the window.
		/// </summary>
		Icon Icon { set; }

		/// <summary>
		/// Brings the window to the front when it is shown.
		/// </summary>
		void Activate();

		/// <summary>
		/// Closes the window; may be called from any thread.
		/// </summary>
		void Close();

		/// <summary>
		/// Restores the window when it is minimized.
		/// </summary>
		void SetNormalIfMinimized();

		/// <summary>
		/// Puts the windows that keep their position back where they were.
		/// </summary>
		void UpdateFormPositions();

		/// <summary>
		/// Shows <paramref name="dialog"/> over the main window.
		/// </summary>
		DialogResult ShowDialog(CommonDialog dialog);

		/// <summary>
		/// Shows <paramref name="dialog"/> over the main window.
		/// </summary>
		DialogResult ShowDialog(Form dialog);

		DialogResult ShowMessage(string message);

		DialogResult ShowMessage(string message, string caption);

		DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons);

		DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
	}
}
