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
    }
}
