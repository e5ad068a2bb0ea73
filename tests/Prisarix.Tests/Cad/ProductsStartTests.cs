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
    /// of the user data folder (Ugo/DbFilters.xml under the application data folder). The install's user data (the
    /// library's UserData folder, an empty table) is put there first where the user's folder lacks it, so on a bare
    /// folder the Electrica installer goes through (nothing is logged under "installCadSystem"); a user's own table
    /// stays as it is and is read: one that is not a table stops the installer there, and the Studio logs it.
    /// </summary>
    [Collection("CAD host")]
    public sealed class ProductsStartTests
    {
        [Fact]
        public void The_products_start_reads_the_symbol_filter_table_that_the_install_puts_in_the_user_data_folder()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string ncadFolder = Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48");
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            string bare = Path.Combine(work, "bare");
            string own = Path.Combine(work, "own");
            Directory.CreateDirectory(bare);
            Directory.CreateDirectory(Path.Combine(own, "WelterenEl", "Ugo"));
            File.WriteAllText(Path.Combine(own, "WelterenEl", "Ugo", "DbFilters.xml"), "not a table");
            try
            {
                string onBare = RunStart(ncadFolder, work, bare);
                Assert.Equal("start: ok", onBare.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.DoesNotContain("studio: logged installCadSystem", onBare);
                Assert.Contains("<Table />", File.ReadAllText(Path.Combine(bare, "WelterenEl", "Ugo", "DbFilters.xml")));

                string onOwn = RunStart(ncadFolder, work, own);
                Assert.Equal("start: ok", onOwn.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.Contains("XmlException", onOwn.Split('\n').Single(line => line.StartsWith("studio: logged installCadSystem")));
                Assert.Equal("not a table", File.ReadAllText(Path.Combine(own, "WelterenEl", "Ugo", "DbFilters.xml")));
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
