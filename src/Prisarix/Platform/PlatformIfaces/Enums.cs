namespace Prisarix.Platform.PlatformIfaces;

/// <summary>
/// Values are explicit and skip 3 to 5; keep them as written, since ints cast to this enum must
/// match.
/// </summary>
public enum DialogResult
{
	None = 0,
	OK = 1,
	Cancel = 2,
	Yes = 6,
	No = 7
}

public enum MessageBoxButton
{
	OK = 0,
	/// <summary>
	/// The same as <see cref="OK"/>.
	/// </summary>
	Ok = OK,
	OKCancel = 1,
	YesNoCancel = 3,
	YesNo = 4
}

// Внимание new MessageBoxImage.
public enum MessageBoxImage
{
	None = 0,
	/// <summary>
	/// Error, Hand and Stop share 16, Exclamation and Warning 48, Asterisk and Information 64, so
	/// ToString may return any of the aliases.
	/// </summary>
	Error = 16,
	Hand = 16,
	Stop = 16,
	Question = 32,
	Exclamation = 48,
	Warning = 48,
	Asterisk = 64,
	Information = 64,
	/// <summary>
	/// The same as <see cref="Question"/>.
	/// </summary>
	QuestionMark = 32,
	/// <summary>
	/// The same as <see cref="Error"/>.
	/// </summary>
	DialogError = 16,
}
