using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The products' start inside the CAD program (ncad, the CAD host stand-in; `bash build/test.sh` builds it): the
    /// Studio's start runs each product add-in's OnStartUp, whose CAD system installer reads the symbol filter table
    /// that the install puts in the user data folder (Ugo/DbFilters.xml under the application data folder). With the
    /// table there the Electrica installer goes through (the specification, notes and reports are installed and nothing
    /// is logged under "installCadSystem"); without it the installer stops at the table and the Studio logs that path.
    /// </summary>
    public sealed class ProductsStartTests
    {
        [Fact]
        public void The_products_start_reads_the_symbol_filter_table_of_the_user_data_folder()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string ncadFolder = Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48");
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            string installed = Path.Combine(work, "installed");
            string bare = Path.Combine(work, "bare");
            // the install's user data: an empty filter table (the table file format: a Table root, one element a row)
            Directory.CreateDirectory(Path.Combine(installed, "WelterenEl", "Ugo"));
            File.WriteAllText(Path.Combine(installed, "WelterenEl", "Ugo", "DbFilters.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Table />");
            Directory.CreateDirectory(bare);
            try
            {
                string withTable = RunStart(ncadFolder, work, installed);
                Assert.Equal("start: ok", withTable.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.DoesNotContain("studio: logged installCadSystem", withTable);

                string withoutTable = RunStart(ncadFolder, work, bare);
                Assert.Equal("start: ok", withoutTable.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                string logged = withoutTable.Split('\n').Single(line => line.StartsWith("studio: logged installCadSystem"));
                Assert.Contains($"DirectoryNotFoundException: Could not find a part of the path \"{Path.Combine(bare, "WelterenEl", "Ugo", "DbFilters.xml")}\"", logged);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        /// <summary>The host's output of a start in an open project, with the application data folder given.</summary>
        private static string RunStart(string ncadFolder, string work, string applicationData)
        {
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(ncadFolder, "ncad.exe")}\" --project proj")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            // Mono's application data folder (Environment.SpecialFolder.ApplicationData)
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = applicationData;
            using var ncad = Process.Start(info);
            ncad.ErrorDataReceived += (_, _) => { };
            ncad.BeginErrorReadLine();
            var output = ncad.StandardOutput.ReadToEndAsync();
            try
            {
                Assert.True(ncad.WaitForExit(120_000), "ncad did not end");
                return output.Result.Replace("\r", string.Empty);
            }
            finally
            {
                if (!ncad.HasExited)
                {
                    ncad.Kill();
                }
            }
        }
    }
}
