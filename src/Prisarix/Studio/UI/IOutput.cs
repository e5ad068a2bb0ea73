namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The output pane of the main window, where commands write their messages.
	/// </summary>
	public interface IOutput
	{
		/// <summary>
		/// Appends <paramref name="text"/> to the pane.
		/// </summary>
		void Write(string text);

		/// <summary>
		/// Appends <paramref name="text"/> and a line break to the pane.
		/// </summary>
		void WriteLine(string text);

		/// <summary>
		/// Empties the pane.
		/// </summary>
		void Clear();
	}
}
