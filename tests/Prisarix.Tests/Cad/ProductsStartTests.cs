using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The products' start inside the CAD program (ncad, the CAD host stand-in; `bash build/test.sh` builds it). Each
    /// product is an application of its own: the CAD started with a product (ncad --product) loads that product's own
    /// assembly, whose application information names the application and its user data folder (under the application
    /// data folder) and whose plug-in is the product's add-in. The Studio's start runs that add-in's OnStartUp, whose CAD
    /// system installer reads the symbol filter table of the user data folder (Ugo/DbFilters.xml). The install's user data
    /// (the library's UserData folder, an empty table) is put there first where the user's folder lacks it, so on a bare
    /// folder each product's start goes through (nothing is logged but the Studio's main window, which Mono does not
    /// build); a user's own table stays as it is and is read: one that is not a table stops the installer there, and the
    /// Studio logs it.
    /// </summary>
    [Collection("CAD host")]
    public sealed class ProductsStartTests
    {
        [Theory]
        [InlineData("Electrica", "Электро", "WelterenEl")]
        [InlineData("scs", "СКС", "WelterenScs")]
        [InlineData("OPS", "ОПС", "WelterenOps")]
        [InlineData("Heating", "Отопление", "WelterenHeating")]
        [InlineData("ASU", "АСУ", "WelterenAsu")]
        public void Each_product_starts_as_its_own_application_with_its_user_data_folder(string product, string name, string folder)
        {
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string[] lines = RunStart(product, work, work).Split('\n');

                Assert.Equal("start: ok", lines.FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.Equal($"application: evviVel BIM {name}, user data {Path.Combine(work, folder)}", lines.Single(line => line.StartsWith("application: ")));
                Assert.Contains("UIExtension.OnConnect", Assert.Single(lines, line => line.StartsWith("studio: logged")));
                Assert.Contains("<Table />", File.ReadAllText(Path.Combine(work, folder, "Ugo", "DbFilters.xml")));
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void A_user_s_own_symbol_filter_table_stays_and_is_read()
        {
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "WelterenEl", "Ugo"));
            File.WriteAllText(Path.Combine(work, "WelterenEl", "Ugo", "DbFilters.xml"), "not a table");
            try
            {
                string onOwn = RunStart("Electrica", work, work);
                Assert.Equal("start: ok", onOwn.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));
                Assert.Contains("XmlException", onOwn.Split('\n').Single(line => line.StartsWith("studio: logged installCadSystem")));
                Assert.Equal("not a table", File.ReadAllText(Path.Combine(work, "WelterenEl", "Ugo", "DbFilters.xml")));
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        /// <summary>The host's output of a product's start in an open project, with the application data folder given.</summary>
        private static string RunStart(string product, string work, string applicationData)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product {product} --project proj")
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
