using System;

namespace Prisarix.Guard;

/// <summary>
/// Throws the common exceptions from one place, so that the callers' methods stay small.
/// </summary>
public static class ThrowHelper
{
    /// <summary>
    /// Throws an <see cref="InvalidOperationException"/> with <paramref name="message"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Always.</exception>
    public static void ThrowInvalidOperationException(string message)
    {
        throw new InvalidOperationException(message);
    }
}
