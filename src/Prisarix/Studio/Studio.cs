/*
 * Holds the one studio instance: SetInstance rejects null and replaces any earlier value, and
 * Instance throws NullReferenceException until one is set.
 */
using System;
using Prisarix.Common.Guard;

namespace Prisarix.Studio;

public static class Studio 
{
    internal static void SetInstance(Core.IStudio studio)
    {
        Guard.ThrowIf.Argument.IsNull(studio, nameof(studio));

        _studio = studio;
    }

    public static Core.IStudio Instance => _studio ?? throw new NullReferenceException();

    private static Core.IStudio? _studio;
}
