using System;

namespace Prisarix.Guard;

/// <summary>
/// Thrown when a structure given as a parameter is not initialized (e.g. a default immutable array).
/// </summary>
[Serializable]
public class StructIsNotInitializedException : InvalidOperationException
{
    /// <summary>
    /// Makes the exception for the parameter named <paramref name="parameterName"/>.
    /// </summary>
    public StructIsNotInitializedException(string parameterName)
        : base(parameterName == null ? "The structure is not initialized." : $"The structure '{parameterName}' is not initialized.")
    {
        ParameterName = parameterName;
    }

    /// <summary>
    /// The name of the parameter that is not initialized.
    /// </summary>
    public string ParameterName { get; }
}
