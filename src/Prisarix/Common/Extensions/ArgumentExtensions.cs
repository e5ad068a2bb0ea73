using System;

namespace Prisarix.Common.Extensions
{
    /// <summary>
    /// Checks of arguments written after the value, for field initializers of primary constructors.
    /// </summary>
    public static class ArgumentExtensions
    {
        /// <summary>
        /// Throws when the argument is null.
        /// </summary>
        /// <returns>The argument.</returns>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public static T VerifyArgumentIsNotNull<T>(this T argument, string parameterName)
            where T : class
        {
            return argument ?? throw new ArgumentNullException(parameterName);
        }

        /// <summary>
        /// Throws when a variable (a value the code got, not an argument) is null.
        /// </summary>
        /// <returns>The variable's value.</returns>
        /// <exception cref="InvalidOperationException">The variable is null.</exception>
        public static T VerifyVariableIsNotNull<T>(this T variable, string variableName)
        {
            return Prisarix.Guard.ThrowIf.Variable.IsNull(variable, variableName);
        }
    }
}
