/*
 * Enforces a single running server by creating a named mutex in the Global namespace, owned by the
 * caller. A second process finds the mutex already existing, prints an error and exits with code
 * 1.
 */
using System.Security.Cryptography;

namespace Eldeza.Cds.Server.Http.Infrastructure;

public static class SingleInstanceGuard
{
    /// <summary>
    /// Held in a static field so the mutex stays alive and owned for the whole process lifetime.
    /// </summary>
    private static Mutex? _mutex;

    private const string MutexName = "Global\\Evos.Cds.Server.Http.2974c520-2098-4b71-888e-d90e24e1645e";

    public static void EnsureSingleInstance()
    {
        _mutex = new Mutex(true, MutexName, out var createdNew);
        if (!createdNew)
        {
            Console.Error.WriteLine("Error: Another instance of Evos.Cds.Server is already running.");
            Environment.Exit(1);
        }

        _ = _mutex; // Just to avoid "unused variable" warning
    }
}
