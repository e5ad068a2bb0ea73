using IControl = Prisarix.Platform.FormExtension.IControl;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The frame of the older main window: its menu and tool bars and its status line, besides
	/// what every control has.
	/// </summary>
	public interface IFrameOld : IControl
	{
		/// <summary>
		/// The main tool bar.
		/// </summary>
		ICommandBar ToolBar { get; }

		/// <summary>
		/// The status line.
		/// </summary>
		IStatus Status { get; }

		/// <summary>
		/// The main menu.
		/// </summary>
		ICommandBar MainMenu { get; }
	}
}
