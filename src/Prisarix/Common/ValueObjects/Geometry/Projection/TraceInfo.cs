using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Static trace information.
/// </summary>
public static class TraceInfo
{
    /// <summary>
    /// <see cref="Trace.WriteLine(string)" /> wrapper supporting automatic context logging.
    /// </summary>
    /// <param name="message">Message to write.</param>
    /// <param name="filePath">Calling file path. Provided by the compiler and should not be specified manually.</param>
    /// <param name="methodName">Calling file member name. Provided by the compiler and should not be specified manually.</param>
    /// <remarks>Provides thread-safe logging, by using <see cref="Trace" /> instead of <see cref="Debug" /> as for logging
    /// instead of debugging.</remarks>
    [Conditional("DEBUG")]
    public static void Log(string message, [CallerFilePath] string filePath = "",
        [CallerMemberName] string methodName = "")
    {
        // Only the file name is kept, so messages look like "[SceneSerializer.Serialize] text".
        string fileName = Path.GetFileNameWithoutExtension(filePath);
        // The whole call, and the evaluation of its arguments, is removed from builds without
        // DEBUG defined.
        Trace.WriteLine($"[{fileName}.{methodName}] {message}");
    }
}
