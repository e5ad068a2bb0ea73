using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The fire-alarm (OPS), Electrica and heating commands typed at the CAD program's command line in an open project,
    /// through the CAD host stand-in (ncad --project; `bash build/test.sh` builds it), on the empty drawing: the sensor
    /// installation asks for the rooms, the fire protection zone commands ask for the objects (the creation then refuses
    /// the category no one typed), the cable train, canal properties and switch commands ask for their objects, the stand
    /// pipe numbering asks for the stands in order, and each ends cleanly as no one picks. The OPS update (marking,
    /// numbering, tracing of the whole net) goes over the empty drawing's bank and the current paper without a call the
    /// host lacks.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAreaCommandsATests
    {
        [Fact]
        public void In_an_open_project_the_area_commands_run_on_the_empty_drawing()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string commands = "OPS_INST_FPS CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS CREATE_TRAIN "
                + "CW_SHOW_CANAL_PROPERTIES CONNECT_TO_SWITCH HT_NUM_STANDS OPS_MARK_MGR";
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --project proj {commands}")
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
                Assert.Contains("console: \nУкажите набор помещений\ncommand OPS_INST_FPS: ran", lines);
                Assert.Contains("console: \nУкажите набор объектов\nconsole: В ведиранной категории извеков коас хладона вогнетушителя "
                    + "не подключены К оборудованию алс К исключаем данный тип из возможных типов\ncommand CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS: ran", lines);
                Assert.Contains("console: \nУкажите набор объектов\ncommand CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS: ran", lines);
                Assert.Contains("console: \nSelect the Electrica objects\ncommand CREATE_TRAIN: ran", lines);
                Assert.Contains("console: \nУкажите набор объектов\ncommand CW_SHOW_CANAL_PROPERTIES: ran", lines);
                Assert.Contains("console: \nУкажите набор объектов\ncommand CONNECT_TO_SWITCH: ran", lines);
                Assert.Contains("console: \nУкажите последовательность стояков для их автоматического именования\ncommand HT_NUM_STANDS: ran", lines);
                Assert.Contains("command HT_NUM_STANDS: ran\ncommand OPS_MARK_MGR: ran", lines);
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
