using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Prisarix.Guard;

/// <summary>
/// Guard clauses: each check throws when the value it is given breaks the rule named by the method.
/// </summary>
/// <remarks>
/// The classes are not static so that the guard's other namespaces (<c>Guard</c>, <c>Prisarix.Common.Guard</c>)
/// can reach the same checks through classes derived from these.
/// </remarks>
public abstract class ThrowIf
{
    private protected ThrowIf()
    {
    }

    /// <summary>
    /// Checks of a method's arguments.
    /// </summary>
    public abstract class Argument
    {
        private protected Argument()
        {
        }

        /// <summary>
        /// Throws when the argument is null.
        /// </summary>
        /// <returns>The argument.</returns>
        /// <exception cref="ParameterNullException">The argument is null.</exception>
        public static T IsNull<T>(T argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            if (argument == null)
                throw new ParameterNullException(parameterName);
            return argument;
        }

        /// <summary>
        /// Throws when the string is null or empty.
        /// </summary>
        /// <exception cref="ParameterNullException">The argument is null.</exception>
        /// <exception cref="ArgumentException">The argument is empty.</exception>
        public static void IsNullOrEmpty(string argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            if (argument == null)
                throw new ParameterNullException(parameterName);
            if (argument.Length == 0)
                throw new ArgumentException("The string is empty.", parameterName);
        }

        /// <summary>
        /// Throws when the sequence is null or has no items.
        /// </summary>
        /// <exception cref="ParameterNullException">The argument is null.</exception>
        /// <exception cref="ArgumentException">The argument is empty.</exception>
        public static void IsNullOrEmpty(IEnumerable argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            if (argument == null)
                throw new ParameterNullException(parameterName);
            if (argument is ICollection collection ? collection.Count == 0 : !HasItems(argument))
                throw new ArgumentException("The sequence is empty.", parameterName);
        }

        /// <summary>
        /// Throws when a structure is not initialized.
        /// </summary>
        /// <param name="isInitialized">Whether the structure is initialized (e.g. its <c>IsValid</c>).</param>
        /// <param name="parameterName">The argument's name.</param>
        /// <returns><paramref name="isInitialized"/>, which is then true.</returns>
        /// <exception cref="StructIsNotInitializedException"><paramref name="isInitialized"/> is false.</exception>
        public static bool IsStructNotInitialized(bool isInitialized, string parameterName = null)
        {
            if (!isInitialized)
                throw new StructIsNotInitializedException(parameterName);
            return isInitialized;
        }

        /// <summary>
        /// Throws when the argument is less than zero.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The argument is negative.</exception>
        public static void Negative<T>(T argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
            where T : struct, IComparable<T>
        {
            if (argument.CompareTo(default) < 0)
                throw new ArgumentOutOfRangeException(parameterName, argument, "The value is negative.");
        }

        /// <summary>
        /// Throws when the argument is zero or less.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The argument is negative or zero.</exception>
        public static void NegativeOrZero<T>(T argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
            where T : struct, IComparable<T>
        {
            if (argument.CompareTo(default) <= 0)
                throw new ArgumentOutOfRangeException(parameterName, argument, "The value is negative or zero.");
        }

        /// <summary>
        /// Throws when the argument is zero.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The argument is zero.</exception>
        public static void IsZero<T>(T argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
            where T : struct, IComparable<T>
        {
            if (argument.CompareTo(default) == 0)
                throw new ArgumentOutOfRangeException(parameterName, argument, "The value is zero.");
        }

        /// <summary>
        /// Throws when the argument lies outside [<paramref name="minimum"/>, <paramref name="maximum"/>].
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The argument is out of the range.</exception>
        public static void OutOfRange<T>(T argument, T minimum, T maximum, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
            where T : struct, IComparable<T>
        {
            if (argument.CompareTo(minimum) < 0 || argument.CompareTo(maximum) > 0)
                throw new ArgumentOutOfRangeException(parameterName, argument, $"The value is outside [{minimum}, {maximum}].");
        }

        /// <summary>
        /// Throws when the argument is an infinity or not a number.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The argument is infinite or NaN.</exception>
        public static void IsInfinityOrNaN(double argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            if (double.IsInfinity(argument) || double.IsNaN(argument))
                throw new ArgumentOutOfRangeException(parameterName, argument, "The value is infinite or not a number.");
        }

        /// <summary>
        /// Throws when the handle is zero.
        /// </summary>
        /// <exception cref="ArgumentException">The handle is <see cref="IntPtr.Zero"/>.</exception>
        public static void IsIntPtrZero(IntPtr argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            if (argument == IntPtr.Zero)
                throw new ArgumentException("The handle is zero.", parameterName);
        }

        private static bool HasItems(IEnumerable sequence)
        {
            var enumerator = sequence.GetEnumerator();
            try
            {
                return enumerator.MoveNext();
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
        }
    }

    /// <summary>
    /// Checks of local variables.
    /// </summary>
    public abstract class Variable
    {
        private protected Variable()
        {
        }

        /// <summary>
        /// Throws when the variable is null.
        /// </summary>
        /// <returns>The variable's value.</returns>
        /// <exception cref="InvalidOperationException">The variable is null.</exception>
        public static T IsNull<T>(T variable, [CallerArgumentExpression(nameof(variable))] string variableName = null)
        {
            if (variable == null)
                throw new InvalidOperationException($"The variable '{variableName}' is null.");
            return variable;
        }

        /// <summary>
        /// Throws when the variable is zero.
        /// </summary>
        /// <exception cref="InvalidOperationException">The variable is zero.</exception>
        public static void IsZero<T>(T variable, [CallerArgumentExpression(nameof(variable))] string variableName = null)
            where T : struct, IComparable<T>
        {
            if (variable.CompareTo(default) == 0)
                throw new InvalidOperationException($"The variable '{variableName}' is zero.");
        }

        /// <summary>
        /// Throws when the variable lies outside [<paramref name="minimum"/>, <paramref name="maximum"/>].
        /// </summary>
        /// <exception cref="InvalidOperationException">The variable is out of the range.</exception>
        public static void OutOfRange<T>(T variable, T minimum, T maximum, [CallerArgumentExpression(nameof(variable))] string variableName = null)
            where T : struct, IComparable<T>
        {
            if (variable.CompareTo(minimum) < 0 || variable.CompareTo(maximum) > 0)
                throw new InvalidOperationException($"The variable '{variableName}' = {variable} is outside [{minimum}, {maximum}].");
        }
    }

    /// <summary>
    /// Checks of an object's fields.
    /// </summary>
    public abstract class Field
    {
        private protected Field()
        {
        }

        /// <summary>
        /// Throws when the field is null.
        /// </summary>
        /// <returns>The field's value.</returns>
        /// <exception cref="InvalidOperationException">The field is null.</exception>
        public static T IsNull<T>(T field, [CallerArgumentExpression(nameof(field))] string fieldName = null)
        {
            if (field == null)
                throw new InvalidOperationException($"The field '{fieldName}' is null.");
            return field;
        }

        /// <summary>
        /// Throws when the field is null or holds no items.
        /// </summary>
        /// <exception cref="InvalidOperationException">The field is null or empty.</exception>
        public static void IsNullOrEmpty(IEnumerable field, [CallerArgumentExpression(nameof(field))] string fieldName = null)
        {
            if (field == null)
                throw new InvalidOperationException($"The field '{fieldName}' is null.");
            if (field is ICollection collection ? collection.Count == 0 : !field.GetEnumerator().MoveNext())
                throw new InvalidOperationException($"The field '{fieldName}' is empty.");
        }
    }

    /// <summary>
    /// Checks of the state that a method needs when it starts.
    /// </summary>
    public abstract class Precondition
    {
        private protected Precondition()
        {
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, [CallerArgumentExpression(nameof(condition))] string message = null)
        {
            if (!condition)
                throw new InvalidOperationException($"Precondition failed: {message}");
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold; the message is made only then.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, Func<string> message)
        {
            if (!condition)
                throw new InvalidOperationException($"Precondition failed: {message?.Invoke()}");
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold, with the message <paramref name="format"/> filled with <paramref name="args"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, string format, params object[] args)
        {
            if (!condition)
                throw new InvalidOperationException("Precondition failed: " + string.Format(format, args));
        }
    }

    /// <summary>
    /// Checks of what must hold at every point of an object's or algorithm's life.
    /// </summary>
    public abstract class Invariant
    {
        private protected Invariant()
        {
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, [CallerArgumentExpression(nameof(condition))] string message = null)
        {
            if (!condition)
                throw new InvalidOperationException($"Invariant failed: {message}");
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold; the message is made only then.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, Func<string> message)
        {
            if (!condition)
                throw new InvalidOperationException($"Invariant failed: {message?.Invoke()}");
        }
    }

    /// <summary>
    /// Checks of what a method guarantees when it ends.
    /// </summary>
    public abstract class Postcondition
    {
        private protected Postcondition()
        {
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, [CallerArgumentExpression(nameof(condition))] string message = null)
        {
            if (!condition)
                throw new InvalidOperationException($"Postcondition failed: {message}");
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> does not hold; the message is made only then.
        /// </summary>
        /// <exception cref="InvalidOperationException">The condition is false.</exception>
        public static void Failed(bool condition, Func<string> message)
        {
            if (!condition)
                throw new InvalidOperationException($"Postcondition failed: {message?.Invoke()}");
        }
    }
}
