using System;

namespace Prisarix.AgentChat.Products;

/// <summary>A file is locked behind a password.</summary>
public sealed class ProtectedFileException : Exception
{
	/// <summary>Text passed to the base class constructor.</summary>
	private const string Text = "The file is protected with a password.";

	/// <summary>Initializes a new instance of the <see cref="ProtectedFileException" /> class.</summary>
	public ProtectedFileException()
		: base(Text)
	{
	}

	/// <summary>Initializes a new instance of the <see cref="ProtectedFileException" /> class.</summary>
	/// <param name="inner">The exception that is the cause of this one.</param>
	public ProtectedFileException(Exception inner)
		: base(Text, inner)
	{
		// The base constructor runs first, so this check throws only after the base has already
		// received inner.
		Guard.ThrowIf.Argument.IsNull(inner);
	}
}
