using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The piping and heating context-menu commands typed at the CAD program's command line in an open project, through
    /// the CAD host stand-in (ncad --project; `bash build/test.sh` builds it), with nothing picked: each ends cleanly
    /// with nothing to work on, the level note asks for its callout first, and the right-click's menu (ncad --menu)
    /// offers none of them, as their builders serve only a selection of their objects (the stand pipe cuts and the
    /// stand pipe view update among them).
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostPipingCommandsTests
    {
        [Fact]
        public void With_nothing_picked_the_stand_pipe_and_device_commands_end_cleanly_and_are_not_offered()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string[] commands =
            {
                "ADD_CONNECTION_POINT", "COPY_DB_PIPE_TO_OBJECTS", "COPY_STRUCTURE_VERTICAL_OBJECT", "COPY_STRUCTURE_VERTICAL_TRACE_OBJECT",
                "CUT_DOWN_STAND_PIPE", "CUT_UP_STAND_PIPE", "UPDATE_2D_3D_STANDPIPE", "CALC_HEAT_FOR_DEVICES", "CONNECT_TO_STAND_AT90",
                "CONNECT_TO_STAND_DIRECTLY", "PIPE_SETTINGS", "CW_RESET_AUTO_JOINT_ELEMENTS", "CW_ADD_LEVELNOTE",
            };
            var info = new ProcessStartInfo("mono",
                $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product Heating --project proj --menu {string.Join(" ", commands)}")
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
                string lines = output.Result.Replace("\r", string.Empty);

                Assert.Equal("start: ok", lines.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                foreach (string command in commands)
                {
                    Assert.Contains($"command {command}: ran\n", lines);
                    Assert.DoesNotContain($"menu item {command}:", lines);
                }

                Assert.Contains("console: \nВыберите выноску\ncommand CW_ADD_LEVELNOTE: ran\n", lines);
                Assert.Matches("\nmenu: [0-9]+ items\n", lines);
                Assert.Equal(0, ncad.ExitCode);
                ncad.WaitForExit();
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
