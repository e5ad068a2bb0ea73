using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The CAD host stand-in (stubs/CadHost/Host's ncad.exe; `bash build/test.sh` builds it) started as the host tests
    /// start it: in a new working folder of its own, which is deleted after the run.
    /// </summary>
    internal static class Ncad
    {
        /// <summary>
        /// Runs ncad with the arguments, after <paramref name="prepare"/> has had the working folder and the process's
        /// environment; waits up to two minutes for it to end and checks that its start went through. Gives its output
        /// (then what <paramref name="read"/> reads in the working folder after the run), its error output and its exit
        /// code.
        /// </summary>
        internal static (string Lines, string Errors, int ExitCode) Run(string arguments,
            Action<string, StringDictionary> prepare = null, Func<string, string> read = null)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            try
            {
                prepare?.Invoke(work, info.EnvironmentVariables);
                using var ncad = Process.Start(info);
                var errors = new StringBuilder();
                ncad.ErrorDataReceived += (_, e) => { lock (errors) errors.AppendLine(e.Data); };
                ncad.BeginErrorReadLine();
                var output = ncad.StandardOutput.ReadToEndAsync();
                try
                {
                    Assert.True(ncad.WaitForExit(120_000), "ncad did not end");
                    ncad.WaitForExit();
                    string lines = output.Result.Replace("\r", string.Empty);
                    Assert.Equal("start: ok", lines.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                    if (read != null)
                    {
                        lines += read(work);
                    }

                    lock (errors)
                    {
                        return (lines, errors.ToString(), ncad.ExitCode);
                    }
                }
                finally
                {
                    if (!ncad.HasExited)
                    {
                        ncad.Kill();
                    }
                }
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }
    }
}
