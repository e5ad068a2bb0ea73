using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica toolbar commands typed at the CAD program's command line with a project open, through the CAD host
    /// stand-in (ncad --project --input; `bash build/test.sh` builds it), on a drawing that holds one lighting-area contour
    /// made in the run: a row of luminaires takes its typed centre but is not made of the picked contour (it needs a
    /// luminaire), the row's break finds no row there, the complex board takes its centre and asks for the panels, the
    /// luminaire count note, the grooming wizard (PUE) and the utilisation-factor table ask for their objects and end as
    /// none fits, and the net view, the RTM report (no RTM records yet) and the marking refresh run through. The drawing
    /// keeps the contour alone.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostElectricaCommandsTests
    {
        [Fact]
        public void On_a_drawing_with_a_lighting_contour_the_electrica_commands_make_nothing_of_it_and_end_cleanly()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            const string input = "0,0;4000,0;4000,3000;0,3000;;2000,1500;2000,1500;;2000,1500;1000,1000;;2000,1500;;2000,1500";
            const string commands = "SCS_ADD_LIGHTING_AREA_CONTOUR EL_CREATE_COMPLEX_LT EL_BREAK_COMPLEX_LT EL_CREATE_COMPLEX_DD "
                + "EL_ADD_LIGHT_COUNT_NOTE CW_PUE_GROOM EL_LPM_IES_KCC CW_VIEWNET2D CW_GEN_RTM_REPORT EL_MARK_MGR";
            var info = new ProcessStartInfo("mono",
                $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product Electrica --project proj --dump --input \"{input}\" {commands}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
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
                Assert.Contains("console: \nУкажите центральную точку: 2000,1500\nconsole: \nУкажите светильники в ряду 2000,1500\n"
                    + "console: \nУкажите светильники в ряду \ncommand EL_CREATE_COMPLEX_LT: ran\n", lines);
                Assert.Contains("console: \nУкажите комплекс светильников для расформирования 2000,1500\ncommand EL_BREAK_COMPLEX_LT: ran\n", lines);
                Assert.Contains("console: \nУкажите центральную точку РУ: 1000,1000\nconsole: \nУкажите последовательность панелей(шкафов) \n"
                    + "command EL_CREATE_COMPLEX_DD: ran\n", lines);
                Assert.Contains("console: \nУкажите группу светильников \ncommand EL_ADD_LIGHT_COUNT_NOTE: ran\n", lines);
                Assert.Contains(" 2000,1500\ncommand CW_PUE_GROOM: ran\n", lines);
                Assert.Contains("command EL_LPM_IES_KCC: ran\n", lines);
                Assert.Contains("command CW_VIEWNET2D: ran\ncommand CW_GEN_RTM_REPORT: ran\ncommand EL_MARK_MGR: ran\n", lines);
                Assert.Contains("object 1: WoContour (deposit 2097) contour 0,0,0 4000,0,0 4000,3000,0 0,3000,0\nobjects: 1\n", lines);
                Assert.DoesNotContain("input: ", lines);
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
