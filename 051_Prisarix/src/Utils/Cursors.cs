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
	Waiting = Wait
}
