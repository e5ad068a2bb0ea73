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
    /// The fire-alarm (OPS), Electrica and heating commands typed at the CAD program's command line in an open project,
    /// each product's in a session of that product, through the CAD host stand-in (ncad --product --project;
    /// `bash build/test.sh` builds it), on the empty drawing: the sensor
    /// installation asks for the rooms, the fire protection zone commands ask for the objects (the creation then refuses
    /// the category no one typed), the cable train and switch commands ask for their objects, the stand
    /// pipe numbering asks for the stands in order, and each ends cleanly as no one picks. The OPS update (marking,
    /// numbering, tracing of the whole net) goes over the empty drawing's bank and the current paper without a call the
    /// host lacks.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAreaCommandsATests
    {
        /// <summary>What each command says on the CAD console as it ends.</summary>
        private static readonly Dictionary<string, string> Ends = new Dictionary<string, string>
        {
            ["OPS_INST_FPS"] = "console: \nУкажите набор помещений\ncommand OPS_INST_FPS: ran",
            ["CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS"] = "console: \nУкажите набор объектов\nconsole: В ведиранной категории извеков коас хладона "
                + "вогнетушителя не подключены К оборудованию алс К исключаем данный тип из возможных типов\ncommand CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS: ran",
            ["CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS"] = "console: \nУкажите набор объектов\ncommand CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS: ran",
            ["OPS_MARK_MGR"] = "command OPS_MARK_MGR: ran",
            ["CREATE_TRAIN"] = "console: \nSelect the Electrica objects\ncommand CREATE_TRAIN: ran",
            ["CONNECT_TO_SWITCH"] = "console: \nУкажите набор объектов\ncommand CONNECT_TO_SWITCH: ran",
            ["HT_NUM_STANDS"] = "console: \nУкажите последовательность стояков для их автоматического именования\ncommand HT_NUM_STANDS: ran",
        };

        [Theory]
        [InlineData("OPS", "OPS_INST_FPS CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS OPS_MARK_MGR")]
        [InlineData("Electrica", "CREATE_TRAIN CONNECT_TO_SWITCH")]
        [InlineData("Heating", "HT_NUM_STANDS")]
        public void In_an_open_project_the_area_commands_run_on_the_empty_drawing(string product, string commands)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product {product} --project proj {commands}")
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
                foreach (string command in commands.Split(' '))
                {
                    Assert.Contains(Ends[command], lines);
                }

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
