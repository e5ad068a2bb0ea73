using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// Commands of the SCS/WireCommon, CAE, ASU and piping parts typed at the CAD program's command line with a project
    /// open, through the CAD host stand-in (stubs/CadHost, ncad's --project; `bash build/test.sh` builds it): each is
    /// found by name in the host's command table, passes the add-in's project check and does its work on the empty
    /// drawing. The ASU marking update queues the cable recalculation at the command line, which runs after it, finds no
    /// cables in the project and says so; the CAE building model build finds no floors or alignment markers and warns in a
    /// message box; the commands that work on objects the user picks (trace slope, canal removal, room and work-place
    /// order, which first take the drawing's highlight off, scheme generation, canal properties, train building) ask
    /// for them at the command line, and as no one picks they end cleanly; the axonometric view is set, and the drawing
    /// keeps it. None of them reaches a call the host stand-in lacks.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAreaCommandsBTests
    {
        [Fact]
        public void With_a_project_open_the_areas_commands_run_on_the_empty_drawing()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string[] commands =
            {
                "ASU_MARK_MGR", "CW_3D_MODEL_BUILDING", "CW_CHANGE_SLOPE_OF_TRACES", "CW_REM_CANAL_FROM_TRACE",
                "SCS_SET_ROOM_ORDER", "SCS_ROOM_WP_ORDER", "CW_ACSOGEN", "CW_SHOW_CANAL_PROPERTIES", "EL_BUILD_TRAIN",
                // their native calls hand an out struct by address (SelectWo, GetUgoData) through 021's wrappers
                "CW_ADD_MARKER", "SCS_AUTO_SORT_WP", "WS_SET_ACSO_VIEW",
            };
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --project proj --dump {string.Join(" ", commands)}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            var errors = new StringBuilder();
            using var ncad = Process.Start(info);
            ncad.ErrorDataReceived += (_, e) => { lock (errors) { errors.AppendLine(e.Data); } };
            ncad.BeginErrorReadLine();
            var output = ncad.StandardOutput.ReadToEndAsync();
            try
            {
                Assert.True(ncad.WaitForExit(150_000), "ncad did not end");
                ncad.WaitForExit();
                string lines = output.Result.Replace("\r", string.Empty);

                Assert.Equal("start: ok", lines.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.DoesNotContain("Команда доступна только", lines);
                foreach (string command in commands)
                {
                    Assert.Contains($"command {command}: ran\n", lines);
                }

                // The recalculation queued by the marking update goes over the project's cables: there are none.
                Assert.Contains("command ASU_MARK_MGR: ran\nconsole: \nКабелей в проекте нет\ncommand ASU_RECALCULATE_CABLES: ran", lines);
                // The building model needs the project's floors and alignment markers: the message box says they are missing.
                lock (errors)
                {
                    Assert.Contains("message box: Внимание: В проекте не определены этажи или маркеры совмещения", errors.ToString());
                    Assert.DoesNotContain("is not in the CAD host stand-in", errors.ToString());
                }

                // The pick prompts of the commands that work on picked objects.
                Assert.Contains("console: \nВыбирите трассы для изменения уклона\n", lines);
                Assert.Contains("console: \nSwire trace segment\n", lines);
                Assert.Contains("console: \nУкажите последовательность объектов\n", lines);
                Assert.Contains("console: \nУкажите последовательность РМ\n", lines);
                Assert.Contains("console: \nНе найдено выделенных объектов\ncommand CW_ACSOGEN: ran", lines);
                Assert.Contains("console: \nУкажите набор объектов\ncommand CW_SHOW_CANAL_PROPERTIES: ran", lines);
                Assert.Contains("console: \nSelect the Electrica objects\ncommand EL_BUILD_TRAIN: ran", lines);
                Assert.Matches("\nview: [A-Z_0-9]+, visual style [A-Za-z_0-9]+, axonometric\n", lines);
                Assert.Equal(0, ncad.ExitCode);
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
