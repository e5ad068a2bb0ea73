using System;
using System.IO;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// Commands that put a command line on the CAD program's queue (IAcadCmdService.SendStringToExecute), typed at the
    /// command line of the CAD host stand-in with a project open (ncad --project; `bash build/test.sh` builds it): the
    /// queued command runs when the one that sent it ends, before the next command typed. The floor import from Evos then
    /// opens the building model (its wizard, a WPF window, stops there); the Evos auto-export of an auto-test run (its
    /// context file at the path the service names) saves its result and quits the CAD, so a command typed after it does
    /// not run.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostCommandQueueTests
    {
        [Fact]
        public void The_floor_import_from_Evos_opens_the_building_model_after_it()
        {
            var (lines, errors, _) = RunNcad("CW_EVOS_BUILDING_STRUCT_IMPORT", _ => { });

            Assert.Matches("\ncommand CW_EVOS_BUILDING_STRUCT_IMPORT: ran\ncommand CW_BM: failed .*System.Windows", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        [Fact]
        public void The_auto_export_of_an_auto_test_run_saves_its_result_and_quits_the_CAD()
        {
            // a stress run: no export, its result saved where the context says
            var (lines, errors, exitCode) = RunNcad("CW_EVOS_AUTO_EXPORT CW_ADD_TEXT_ELEMENT", work =>
            {
                // the service reads c:\ProgramData\Prisarix\AutoTestContext.json, which Mono's path mapping finds under
                // the working folder
                Directory.CreateDirectory(Path.Combine(work, "c:", "ProgramData", "Prisarix"));
                File.WriteAllText(Path.Combine(work, "c:", "ProgramData", "Prisarix", "AutoTestContext.json"),
                    "{ \"IsStressTestMode\": true, \"AutoTestStepConfig\": { \"ProjectPath\": \"proj\", \"OutputPath\": \"result.json\" } }");
            }, "result.json");

            Assert.Contains("console: **** Running in stress test mode, NO EXPORT. ****\n\ncommand CW_EVOS_AUTO_EXPORT: ran\n"
                + "command _QUIT: ran\n", lines);
            Assert.DoesNotContain("CW_ADD_TEXT_ELEMENT:", lines);
            Assert.Contains("\"State\": \"Ok\"", lines);
            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        // ncad's output (then the text of the file named, if any), its error output and its exit code.
        private static (string Lines, string Errors, int ExitCode) RunNcad(string commands, Action<string> prepare, string file = null)
            => Ncad.Run($"--product Electrica --project proj {commands}", (work, _) => prepare(work),
                file == null ? null : work => File.ReadAllText(Path.Combine(work, file)));
    }
}
