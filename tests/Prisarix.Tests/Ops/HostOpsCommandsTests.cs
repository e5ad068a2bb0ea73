using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire alarm (OPS) add-in's commands typed by name at the CAD program's command line in an open project, through
    /// the CAD host stand-in (ncad --project; `bash build/test.sh` builds it), on the empty drawing: the detector zone,
    /// sound map, retrace, notes, linked-sensor, equipment and schema commands find their registration and end cleanly
    /// with nothing to work on, and the notifier and camera commands report that the drawing holds none.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostOpsCommandsTests
    {
        private static readonly string[] Commands =
        {
            "OPS_SHOW_ROOM_FIRE_ZONES", "OPS_SHOW_FLOOR_FIRE_ZONES", "OPS_SHOW_CEIL_FIRE_ZONES", "OPS_HIDE_FIRE_ZONES",
            "OPS_AUTO_DETECT_FIRE_SENSORS_INST_PLACE", "OPS_SOUND_MAP", "OPS_SHOW_SOUND_MAP_LAYER", "OPS_SET_SOUND_MAP_LEGEND",
            "OPS_RETRACE", "OPS_INSTALL_NOTES", "CW_HIGHLIGHT_FIRE_PROTECTION_ZONE", "OPS_NOTIFIERS", "OPS_SHOW_VIDEO_OBSERVATION",
            "SELECT_LINEAR_OPPOSITE_SENSOR", "SELECT_RADIO_OPPOSITE_SENSOR", "SELECT_OPTOELECTRONIC_OPPOSITE_SENSOR",
            "BREAK_SENDER_RECEIVER", "SCHEMA_ON_PLAN", "CHOOSE_EQUIP", "OPS_ADD_SCA_DEVICES",
        };

        [Fact]
        public void In_an_open_project_the_OPS_commands_run_by_name_on_the_empty_drawing()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono",
                $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product OPS --project proj --dump {string.Join(" ", Commands)}")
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
                Assert.Equal(Commands.Select(command => $"command {command}: ran"),
                    lines.Split('\n').Where(line => line.StartsWith("command ")));
                Assert.Contains("console: 233 NOT found ANY notifiers\ncommand OPS_NOTIFIERS: ran", lines);
                Assert.Contains("console: 232 NOT found ANY security camera\ncommand OPS_SHOW_VIDEO_OBSERVATION: ran", lines);
                Assert.Contains("objects: 0\n", lines);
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
