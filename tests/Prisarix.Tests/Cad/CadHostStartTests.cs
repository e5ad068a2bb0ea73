using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The CAD program's start of the add-in and two commands typed at its command line, through the CAD host stand-in
    /// (stubs/CadHost: the exe ncad with its native core; `bash build/test.sh` builds it), started as SCS (ncad --product:
    /// GEN_EXCEPT is SCS's) and, for the CAE's project commands, as Electrica: the platform starts (every
    /// component, native component wrapper and [CadCommand] of the add-in made), the commands are in the host's table,
    /// and the host calls them by name. The drawing is in no project: the data version report (CW_PRINT_DONAMES), which
    /// runs outside a project, writes its file in the working folder; a project command (GEN_EXCEPT) is refused by the
    /// add-in's project check, which says so on the CAD console, and the command ends cleanly; the CAE chat's command
    /// (BIM_AI_CHAT, of the products' chats assembly the host loads beside the add-in) opens the chat palette. With a
    /// project open (ncad's --project: the host's project service holds a plain project in a folder, the current drawing
    /// its paper), the project commands pass that check and do their work on the empty drawing.
    /// </summary>
    [Collection("CAD host")]
    public sealed class CadHostStartTests
    {
        [Fact]
        public void The_add_in_starts_and_the_host_runs_its_commands_by_name()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product SCS CW_PRINT_DONAMES GEN_EXCEPT BIM_AI_CHAT")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            using var ncad = Process.Start(info);
            ncad.BeginErrorReadLine();
            var output = ncad.StandardOutput.ReadToEndAsync();
            try
            {
                Assert.True(ncad.WaitForExit(120_000), "ncad did not end");
                string lines = output.Result;

                Assert.Equal("start: ok", lines.Split('\n').Select(line => line.TrimEnd('\r')).FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.Contains("command CW_PRINT_DONAMES: ran", lines);
                Assert.True(File.Exists(Path.Combine(work, "do_version.txt")), "the data version report was not written");
                Assert.Contains("command GEN_EXCEPT: ran", lines);
                Assert.Contains("console: \nКоманда доступна только при открытом проекте.", lines.Replace("\r", string.Empty));
                // the products' chats assembly is loaded with the add-in: the CAE chat's command opens its palette
                Assert.Contains("command BIM_AI_CHAT: ran", lines);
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

        [Fact]
        public void With_a_project_open_the_host_runs_project_commands_on_the_empty_drawing()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product Electrica --project proj CW_CHECK_TOOLTIPS CW_CHANGE_TRACES_HEIGHT")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            using var ncad = Process.Start(info);
            ncad.BeginErrorReadLine();
            var output = ncad.StandardOutput.ReadToEndAsync();
            try
            {
                Assert.True(ncad.WaitForExit(120_000), "ncad did not end");
                string lines = output.Result.Replace("\r", string.Empty);

                Assert.Equal("start: ok", lines.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                // The project's one paper is the current drawing, as the add-in lists the papers.
                Assert.Contains($"project: {Path.Combine(work, "proj")}\npaper 1: {Path.Combine(work, "proj")}/Drawing1.dwg\n", lines);
                Assert.DoesNotContain("Команда доступна только", lines);
                // The tooltip check goes over the objects of the current paper: the empty drawing has none.
                Assert.Contains("console: Проверка тултипов завершена: [Число объектов 0]\ncommand CW_CHECK_TOOLTIPS: ran", lines);
                // The height command, with nothing selected, asks for a set of objects; no one picks, so it says so
                // instead of asking for a height.
                Assert.Contains("console: \nУкажите набор объектов\nconsole: Выделения объектов не произошло 2\ncommand CW_CHANGE_TRACES_HEIGHT: ran", lines);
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
