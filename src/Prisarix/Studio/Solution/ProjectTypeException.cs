/*
 * An exception type that carries only a message.
 */
using System;

namespace Prisarix.Studio.Solution;

public class ProjectTypeException : Exception
{
    public ProjectTypeException(string msg)
        : base(msg)
    { }
}
