using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// CW_AUTO_TEST typed in the CAD host stand-in (`bash build/test.sh` builds it), in the auto-test mode that
    /// AutoTestRun.xml in the user data folder sets: the product's own tests, every [CwTest] of the [CwTestClass] classes
    /// the container makes, run with their [TestSourcePath] arguments under the test box of that file, and their
    /// results go to the report file it names. The XML comparer's own check finds the XmlDiffPatch stand-in and passes.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAutoTestTests
    {
        [Fact]
        public void The_auto_test_runs_the_products_tests_and_reports_each()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            string box = Path.Combine(work, "box"), report = Path.Combine(work, "report.xml");
            Directory.CreateDirectory(Path.Combine(work, "config", "WelterenEl"));
            new XDocument(new XElement("Table", new XElement("AutoRunTestSettings", new XElement("TestBoxPath", box),
                new XElement("ReportPath", report), new XElement("LogDir", work)))).Save(Path.Combine(work, "config", "WelterenEl", "AutoTestRun.xml"));
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product Electrica CW_AUTO_TEST")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(work, "config");
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(work, "data");
            // the comparer's check leaves its two files in the temporary folder
            info.EnvironmentVariables["TMPDIR"] = work;
            using var ncad = Process.Start(info);
            ncad.ErrorDataReceived += (_, _) => { };
            ncad.BeginErrorReadLine();
            var output = ncad.StandardOutput.ReadToEndAsync();
            try
            {
                Assert.True(ncad.WaitForExit(120_000), "ncad did not end");
                ncad.WaitForExit();
                Assert.Contains("command CW_AUTO_TEST: ran\n", output.Result.Replace("\r", string.Empty));

                var rows = XDocument.Load(report).Root.Elements("UnitTestResultRecord").ToDictionary(row => (string)row.Element("Text"),
                    row => (Success: (string)row.Element("Success"), Message: (string)row.Element("TestMessage")));
                Assert.Equal(("True", "XmlDiffPath assembly loaded"), rows["CheckComparer"]);
                // a test with path arguments is run with them: the luminaire file is looked for under the test box
                Assert.Contains("AutoTestStandardProjectsCheck", rows.Keys);
                Assert.Contains(box + "/", rows["CheckSymmetricKcc"].Message);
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
