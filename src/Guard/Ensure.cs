using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Guard
{
    /// <summary>
    /// Checks of a value written as a sentence: <c>Ensure.That(value).IsNotNull()</c>.
    /// </summary>
    public static class Ensure
    {
        /// <summary>
        /// Starts a check of <paramref name="value"/>; the name of the checked expression goes into
        /// the exception.
        /// </summary>
        public static EnsureValue<T> That<T>(T value, [CallerArgumentExpression(nameof(value))] string? name = null)
            => new EnsureValue<T>(value, name ?? string.Empty);
    }

    /// <summary>
    /// A value under check, with the name it was given.
    /// </summary>
    public readonly struct EnsureValue<T>
    {
        private readonly T _value;

        internal EnsureValue(T value, string name)
        {
            _value = value;
            Name = name;
        }

        /// <summary>
        /// The checked expression as written by the caller.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the value is null.
        /// </summary>
        public T IsNotNull()
        {
            if (_value is null)
            {
                throw new ArgumentNullException(Name);
            }

            return _value;
        }
    }
}
