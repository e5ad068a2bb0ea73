// ArgumentNullException.ThrowIfNull of newer .NET, which .NET Framework 4.8 lacks, as a static extension member.
using System.Runtime.CompilerServices;

namespace System
{
    internal static class ArgumentNullExceptionThrowIfNull
    {
        extension(ArgumentNullException)
        {
            /// <summary>
            /// Throws an <see cref="ArgumentNullException"/> when <paramref name="argument"/> is null.
            /// </summary>
            /// <param name="argument">The argument to check.</param>
            /// <param name="paramName">The argument's name; the compiler gives the argument's text.</param>
            public static void ThrowIfNull(object argument, [CallerArgumentExpression(nameof(argument))] string paramName = null)
            {
                if (argument == null)
                    throw new ArgumentNullException(paramName);
            }
        }
    }
}
