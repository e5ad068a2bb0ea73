namespace Prisarix.Utils;

public enum Cursors
{
	/// <summary>
	/// Wait is zero, so default(Cursors) is Wait, not Default.
	/// </summary>
	Wait = 0,

	Default
}
