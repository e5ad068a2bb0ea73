using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// Commands of the SCS/WireCommon, CAE, ASU and piping parts typed at the CAD program's command line with a project
    /// open, each product's in a session of that product (the CAE's with one of the products), through the CAD host stand-in
    /// (stubs/CadHost, ncad's --product and --project; `bash build/test.sh` builds it): each is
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
        /// <summary>What each command says as it ends, on the CAD console or in a message box.</summary>
        private static readonly Dictionary<string, string> Ends = new Dictionary<string, string>
        {
            // The recalculation queued by the marking update goes over the project's cables: there are none.
            ["ASU_MARK_MGR"] = "command ASU_MARK_MGR: ran\nconsole: \nКабелей в проекте нет\ncommand ASU_RECALCULATE_CABLES: ran\n",
            // The building model needs the project's floors and alignment markers: the message box says they are missing.
            ["CW_3D_MODEL_BUILDING"] = "message box: Внимание: В проекте не определены этажи или маркеры совмещения",
            // The pick prompts of the commands that work on picked objects.
            ["CW_CHANGE_SLOPE_OF_TRACES"] = "console: \nВыбирите трассы для изменения уклона\n",
            ["CW_REM_CANAL_FROM_TRACE"] = "console: \nSwire trace segment\n",
            ["SCS_SET_ROOM_ORDER"] = "console: \nУкажите последовательность объектов\n",
            ["SCS_ROOM_WP_ORDER"] = "console: \nУкажите последовательность РМ\n",
            ["CW_ACSOGEN"] = "console: \nНе найдено выделенных объектов\ncommand CW_ACSOGEN: ran\n",
            ["CW_SHOW_CANAL_PROPERTIES"] = "console: \nУкажите набор объектов\ncommand CW_SHOW_CANAL_PROPERTIES: ran\n",
            ["EL_BUILD_TRAIN"] = "console: \nSelect the Electrica objects\ncommand EL_BUILD_TRAIN: ran\n",
            // their native calls hand an out struct by address (SelectWo, GetUgoData) through Prisarix.NativeWrappersGenerator's wrappers
            ["CW_ADD_MARKER"] = "command CW_ADD_MARKER: ran\n",
            ["SCS_AUTO_SORT_WP"] = "command SCS_AUTO_SORT_WP: ran\n",
            ["WS_SET_ACSO_VIEW"] = "command WS_SET_ACSO_VIEW: ran\n",
        };

        [Theory]
        [InlineData("ASU", "ASU_MARK_MGR CW_3D_MODEL_BUILDING")]
        [InlineData("SCS", "SCS_SET_ROOM_ORDER SCS_ROOM_WP_ORDER CW_SHOW_CANAL_PROPERTIES SCS_AUTO_SORT_WP WS_SET_ACSO_VIEW")]
        [InlineData("Electrica", "CW_CHANGE_SLOPE_OF_TRACES CW_REM_CANAL_FROM_TRACE EL_BUILD_TRAIN CW_ADD_MARKER")]
        [InlineData("Heating", "CW_ACSOGEN")]
        public void With_a_project_open_the_areas_commands_run_on_the_empty_drawing(string product, string commands)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product {product} --project proj --dump {commands}")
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
                lock (errors)
                {
                    foreach (string command in commands.Split(' '))
                    {
                        Assert.Contains($"command {command}: ran\n", lines);
                        Assert.Contains(Ends[command], lines + errors);
                    }

                    Assert.DoesNotContain("is not in the CAD host stand-in", errors.ToString());
                }

                if (commands.Contains("WS_SET_ACSO_VIEW"))
                {
                    Assert.Matches("\nview: [A-Z_0-9]+, visual style [A-Za-z_0-9]+, axonometric\n", lines);
                }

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
