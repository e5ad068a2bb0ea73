/*
 * Opens a file in another program: on Windows the shell starts the file's associated application,
 * and on other systems a fixed executable is started with the path as its only argument.
 */
using System.Diagnostics;

namespace Prisarix.ReportGenerator.Data;

public static class DefaultProgram
{
    private const string XnanoBrowser = "xnano-br.exe";

    public static void Open(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        // The Process handle is released at once, and the launched program is not waited for.
        Process.Start(StartInfo(path, OS.CurrentOS))?.Dispose();
    }

    public static ProcessStartInfo StartInfo(string path, OsType os)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        if (os == OsType.Windows)
        {
            return new ProcessStartInfo(path) { UseShellExecute = true };
        }

        ProcessStartInfo res = new(XnanoBrowser);

        res.ArgumentList.Add(path);

        return res;
    }
}
