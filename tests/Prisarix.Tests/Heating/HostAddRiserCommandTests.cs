using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating toolbar's riser command (HT_ADD_POST, 082's AddPost) typed at the CAD program's command line in an open
    /// project, through the CAD host stand-in (ncad --project --dump; `bash build/test.sh` builds it): the command table
    /// reaches it by name, and it asks the symbol base for a stand pipe's symbol (074's TbStandPipe, the single riser, whose
    /// symbol type the host's symbol types know) to place in a new net. The symbol picker is a WPF window (084's
    /// UgoBaseWindow), which Mono does not build, so the command stops there and the drawing stays empty.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAddRiserCommandTests
    {
        [Fact]
        public void The_riser_command_is_registered_and_stops_at_the_symbol_picker()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product Heating --project proj --dump HT_ADD_POST")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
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
                Assert.Matches(@"command HT_ADD_POST: failed .*System\.Windows\.Window\.get_DialogResult.*"
                    + @"AcadNodeFromUgoCreator\.SelectUgoFromUgoBase.*AcadNodeFromUgoCreator\.CreateFromUgoBase.*AddPost\.Invoke", lines);
                Assert.Contains("\nobjects: 0\n", lines);
                lock (errors)
                {
                    Assert.DoesNotContain("is not in the CAD host stand-in", errors.ToString());
                }
            }
            finally
            {
                if (!ncad.HasExited)
                {
                    ncad.Kill();
                }

                Directory.Delete(work, true);
            }
        }
    }
}
