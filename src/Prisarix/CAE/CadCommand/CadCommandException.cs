/*
 * Message-only exception; the command support checkers throw it with a command name that the
 * register does not hold.
 */
using System;

namespace Prisarix.CAE.CadCommand;

public sealed class CadCommandException : Exception
{
    public CadCommandException(string message) : base(message)
    {
    }
}
