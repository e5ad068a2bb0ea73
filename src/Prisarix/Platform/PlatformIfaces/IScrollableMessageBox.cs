using System.Collections.Generic;

namespace Prisarix.Platform.PlatformIfaces;

/// <summary>
/// Окно с прокруткой с сообщениями
/// </summary>
public interface IScrollableMessageBox
{
	void Show(IEnumerable<string> messages, string title);

	/// <summary>
	/// Tuple element names exist only at compile time, so any (MessageLevel, string) tuple fits.
	/// </summary>
	void Show(IEnumerable<(MessageLevel Level, string Message)> messages, string title);

	void Show(string message, string title);
}

public enum MessageLevel
{
	/// <summary>
	/// Info &lt; Warning &lt; Error numerically, so comparing values ranks severity.
	/// </summary>
	/// <summary>
	/// Plain text, below every other level.
	/// </summary>
	Trace = -1,
	Info = 0,
	Warning = 1,
	Error = 2
}
