namespace Prisarix.Studio.UI
{
	/// <summary>
	/// Whether the application could reach the internet when it last checked.
	/// </summary>
	public enum InternetStatus
	{
		/// <summary>
		/// Not checked yet.
		/// </summary>
		Unknown,

		/// <summary>
		/// The check reached the internet.
		/// </summary>
		Connected,

		/// <summary>
		/// The check did not reach the internet.
		/// </summary>
		Disconnected
	}
}
