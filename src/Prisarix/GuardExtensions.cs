using System.Runtime.CompilerServices;

namespace Prisarix;

/// <summary>
/// Guard clauses written after the value they check: <c>value.ThrowIfNull()</c> and <c>value.ThrowIf().IsNull()</c>.
/// </summary>
public static class GuardExtensions
{
    // An extension block rather than classic extension methods: a classic ThrowIfNull<T>(this T) in namespace Prisarix
    // would be found first for every ArgumentNullException.ThrowIfNull(...) call in Prisarix.* and fail it (CS0120).
    extension<T>(T argument)
    {
        /// <summary>
        /// Throws when the argument is null.
        /// </summary>
        /// <returns>The argument.</returns>
        /// <exception cref="Prisarix.Guard.ParameterNullException">The argument is null.</exception>
        public T ThrowIfNull([CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            return Prisarix.Guard.ThrowIf.Argument.IsNull(argument, parameterName);
        }

        /// <summary>
        /// Starts the checks of the argument; the name of the checked expression is kept for the message.
        /// </summary>
        public GuardedValue<T> ThrowIf([CallerArgumentExpression(nameof(argument))] string parameterName = null)
        {
            return new GuardedValue<T>(argument, parameterName);
        }
    }
}

/// <summary>
/// A value with its expression's name, on which the checks of <c>ThrowIf</c> of <see cref="GuardExtensions"/> run.
/// </summary>
public readonly struct GuardedValue<T>
{
    private readonly T _value;
    private readonly string _name;

    internal GuardedValue(T value, string name)
    {
        _value = value;
        _name = name;
    }

    /// <summary>
    /// Throws when the value is null.
    /// </summary>
    /// <returns>The value.</returns>
    /// <exception cref="Prisarix.Guard.ParameterNullException">The value is null.</exception>
    public T IsNull()
    {
        return Prisarix.Guard.ThrowIf.Argument.IsNull(_value, _name);
    }
}
