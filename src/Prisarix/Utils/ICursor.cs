using System;

namespace Prisarix.Utils;

/// <summary>
/// Менеджер курсоров
/// </summary>
public interface ICursor
{
	/// <summary>
	/// Returns an IDisposable, so a using block can bound the cursor change.
	/// </summary>
	IDisposable SetCursor(Cursors cursor = Cursors.Wait);
}
