/*
 * Sets PROCESSOR_ARCHITECTURE to the running process's bitness while an instance lives; Dispose
 * restores the saved value, deleting the variable if it was unset.
 */
using System;

namespace Prisarix.Data;

public sealed class SqlCe4Helper: IDisposable
{
    private readonly string? _procArch;
    
    public SqlCe4Helper()
    {
        _procArch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
        Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", Environment.Is64BitProcess ? "AMD64" : "x86");
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", _procArch);
    }
}
