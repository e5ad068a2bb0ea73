/*
 * Stores a global factory for the thread blocker the builder makes for each wait. If it is null,
 * the fallback blocker is used.
 */
using System;

namespace Prisarix.CAE.Evos.CadTaskClassic;

public static class CadTaskConfiguration
{
    internal static Func<IThreadBlocker> ThreadBlockerFactory;

    public static void UseThreadBlocker(Func<IThreadBlocker> threadBlockerFactory)
    {
        ThreadBlockerFactory = threadBlockerFactory;
    }
}
