namespace Prisarix.Studio.UI
{
	/// <summary>
	/// The progress bar of the status line: a value between a minimum and a maximum, shown while
	/// a long operation runs.
	/// </summary>
	public interface IProgress
	{
		/// <summary>
		/// Smallest value of the bar.
		/// </summary>
		int Min { get; set; }

		/// <summary>
		/// Largest value of the bar.
		/// </summary>
		int Max { get; set; }

		/// <summary>
		/// Current value; kept between <see cref="Min"/> and <see cref="Max"/>.
		/// </summary>
		int Value { get; set; }

		/// <summary>
		/// Whether the bar is shown.
		/// </summary>
		bool Visible { get; set; }
	}
}
