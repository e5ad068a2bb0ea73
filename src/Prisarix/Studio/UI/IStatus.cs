namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The status line of the main window: a message and a progress bar.
	/// </summary>
	public interface IStatus
	{
		/// <summary>
		/// Text of the status line; never null.
		/// </summary>
		string Message { get; set; }

		/// <summary>
		/// The progress bar of the status line.
		/// </summary>
		IProgress Progress { get; }

		/// <summary>
		/// Whether the application could reach the internet when it last checked.
		/// </summary>
		InternetStatus InternetStatus { get; set; }
	}
}
