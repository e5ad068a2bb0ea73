using System;

namespace Prisarix.Guard;

/// <summary>
/// Thrown when a parameter that must be given is null.
/// </summary>
[Serializable]
public class ParameterNullException : ArgumentNullException
{
    /// <summary>
    /// Makes the exception for the parameter named <paramref name="parameterName"/>.
    /// </summary>
    public ParameterNullException(string parameterName)
        : base(parameterName, $"The parameter '{parameterName}' is null.")
    {
    }
}
