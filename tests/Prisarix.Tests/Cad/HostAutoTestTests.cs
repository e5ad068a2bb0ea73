using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// CW_AUTO_TEST typed in the CAD host stand-in (`bash build/test.sh` builds it), in the auto-test mode that
    /// AutoTestRun.xml in the user data folder sets: the product's own tests, every [CwTest] of the [CwTestClass] classes
    /// the container makes, run with their [TestSourcePath] arguments under the test box of that file, and their
    /// results go to the report file it names. The XML comparer's own check finds the XmlDiffPatch stand-in and passes.
    /// CW_AT shows the self-tests window, a WPF window that Mono does not build.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAutoTestTests
    {
        [Fact]
        public void The_auto_test_runs_the_products_tests_and_reports_each()
        {
            string box = null;
            Dictionary<string, (string Success, string Message)> rows = null;
            var (lines, errors, _) = Ncad.Run("--product Electrica CW_AUTO_TEST", (work, environment) =>
            {
                box = Path.Combine(work, "box");
                Directory.CreateDirectory(Path.Combine(work, "config", "WelterenEl"));
                new XDocument(new XElement("Table", new XElement("AutoRunTestSettings", new XElement("TestBoxPath", box),
                    new XElement("ReportPath", Path.Combine(work, "report.xml")), new XElement("LogDir", work))))
                    .Save(Path.Combine(work, "config", "WelterenEl", "AutoTestRun.xml"));
                environment["XDG_CONFIG_HOME"] = Path.Combine(work, "config");
                environment["XDG_DATA_HOME"] = Path.Combine(work, "data");
                // the comparer's check leaves its two files in the temporary folder
                environment["TMPDIR"] = work;
            }, work =>
            {
                rows = XDocument.Load(Path.Combine(work, "report.xml")).Root.Elements("UnitTestResultRecord").ToDictionary(
                    row => (string)row.Element("Text"), row => ((string)row.Element("Success"), (string)row.Element("TestMessage")));
                return string.Empty;
            });

            Assert.Contains("command CW_AUTO_TEST: ran\n", lines);
            Assert.Equal(("True", "XmlDiffPath assembly loaded"), rows["CheckComparer"]);
            // a test with path arguments is run with them: the luminaire file is looked for under the test box
            Assert.Contains("AutoTestStandardProjectsCheck", rows.Keys);
            Assert.Contains(box + "/", rows["CheckSymmetricKcc"].Message);
            // TestPaperData: the drawing's paper data read and written whole and a part at a time
            foreach (var test in new[] { "CheckValuesOfPersonalGettersIsSameOfGetPaperData", "CheckSetPaperDataToDwgBySetPaperData",
                "CheckSetPaperDataToDwgByPropertySetters", "CheckNegativeCadUnitAndPaperScaleValues", "CheckZeroCadUnitAndPaperScaleValues" })
            {
                Assert.Equal((test, "True", string.Empty), (test, rows[test].Success, rows[test].Message));
            }
            // the run is silent, and has the host's queue of drawing events checked and its command ended before the report;
            // nothing it calls is a placeholder of the stand-in
            Assert.DoesNotContain("IAcadEventChecker", errors);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        [Fact]
        public void CW_AT_stops_at_the_self_tests_window()
        {
            var (lines, _, _) = Ncad.Run("--product Electrica CW_AT");

            Assert.Matches("command CW_AT: failed .*System.Windows.Window.ShowDialog", lines);
        }
    }
}
