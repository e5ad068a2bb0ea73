namespace Prisarix.Utils;

public enum Cursors
{
	/// <summary>
	/// Wait is zero, so default(Cursors) is Wait, not Default.
	/// </summary>
	Wait = 0,

	/// <summary>
	/// The wait cursor under the name the importers use.
	/// </summary>
	WaitCursor = Wait,

	Default,

	// Members the callers name beyond the ones above.
	Waiting = Wait,
	Busy = Wait,
	HourGlass = Wait,

	/// <summary>
	/// The ordinary arrow, i.e. <see cref="Default"/>.
	/// </summary>
	Arrow = Default
}
