using System.Diagnostics;

namespace Prisarix.Studio.Core;

/// <summary>
/// Запуск процессов.
/// </summary>
public interface IProcessStarter
{
    /// <summary>
    /// Both overloads return whether the process was started.
    /// </summary>
    bool Run(string info);

    bool Run(ProcessStartInfo startInfo);
}
