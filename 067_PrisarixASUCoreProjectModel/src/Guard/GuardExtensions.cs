using System.Runtime.CompilerServices;

namespace Prisarix;

/// <summary>
/// Guard clauses written after the value they check: <c>value.ThrowIfNull()</c> and <c>value.ThrowIf().IsNull()</c>.
/// </summary>
public static class GuardExtensions
{
    /// <summary>
    /// Throws when <paramref name="argument"/> is null.
    /// </summary>
    /// <returns>The argument.</returns>
    /// <exception cref="Prisarix.Guard.ParameterNullException">The argument is null.</exception>
    public static T ThrowIfNull<T>(this T argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
    {
        return Prisarix.Guard.ThrowIf.Argument.IsNull(argument, parameterName);
    }

    /// <summary>
    /// Starts the checks of <paramref name="argument"/>; the name of the checked expression is kept for the message.
    /// </summary>
    public static GuardedValue<T> ThrowIf<T>(this T argument, [CallerArgumentExpression(nameof(argument))] string parameterName = null)
    {
        return new GuardedValue<T>(argument, parameterName);
    }
}

/// <summary>
/// A value with its expression's name, on which the checks of <see cref="GuardExtensions.ThrowIf{T}"/> run.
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
