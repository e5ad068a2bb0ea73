using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Null checks written after the value, and the logging of exceptions.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Throws when the value is null.
        /// </summary>
        /// <returns>The value.</returns>
        /// <exception cref="ArgumentNullException">The value is null.</exception>
        public static T NotNull<T>(this T value, [CallerArgumentExpression(nameof(value))] string name = null)
            where T : class
        {
            return value ?? throw new ArgumentNullException(name);
        }

        /// <summary>
        /// Throws when the value is null.
        /// </summary>
        /// <returns>The value.</returns>
        /// <exception cref="ArgumentNullException">The value is null.</exception>
        public static T EnsureIsNotNull<T>(this T value, [CallerArgumentExpression(nameof(value))] string name = null)
            where T : class
        {
            return value ?? throw new ArgumentNullException(name);
        }

        /// <summary>
        /// Whether the value is not null.
        /// </summary>
        public static bool IsNotNull<T>(this T value)
            where T : class
        {
            return value != null;
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the value (to set it up in place) and returns the value,
        /// so a new object can be set up within one expression.
        /// </summary>
        public static T Self<T>(this T value, Action<T> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            action(value);
            return value;
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the value and returns the value; with the null-conditional
        /// form (<c>(x as T)?.Apply(...)</c>) the action runs only when the value is of that type.
        /// </summary>
        public static T Apply<T>(this T value, Action<T> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            action(value);
            return value;
        }

        /// <summary>
        /// Writes the exception, with its stack and inner exceptions, to the trace listeners as an error.
        /// </summary>
        public static void Log(this Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));
            Trace.TraceError(exception.ToString());
        }

        /// <summary>
        /// Writes the description, then the exception with its stack and inner exceptions, to the trace listeners
        /// as an error.
        /// </summary>
        public static void Log(this Exception exception, string description)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));
            Trace.TraceError(description + Environment.NewLine + exception);
        }
    }
}
