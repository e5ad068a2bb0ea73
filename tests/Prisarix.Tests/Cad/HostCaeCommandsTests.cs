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
    /// The CAE's own commands typed at the CAD program's command line in an open project, through the CAD host stand-in
    /// (ncad --project --input --dump; `bash build/test.sh` builds it), with the user's folders of its own: the data
    /// versions are loaded from the user's VersionInfo\VersionDoi.xml and saved back into it with the versions of the
    /// data structures the program registers merged in, so an older version of a structure and a structure the program no
    /// longer has stay in the file; the territory contour is drawn with its rectangle as the user gives its corners; and
    /// the AI bridge switches on, tells so, and keeps the choice in the product's access file.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostCaeCommandsTests
    {
        [Fact]
        public void Data_versions_round_trip_the_territory_contour_is_drawn_and_the_AI_bridge_switches_on()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string work = Path.Combine(Path.GetTempPath(), "ncad-" + Guid.NewGuid().ToString("N"));
            string versions = Path.Combine(work, "config", "WelterenEl", "VersionInfo", "VersionDoi.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(versions));
            File.WriteAllText(versions, "<VERSION_BANK><DO_VERSION_BANK DO_NAME=\"AcadObjectTransform\"><DO_STRUCT VER_ID=\"1\">"
                + "<FIELD FieldName=\"X\" FieldType=\"7\" /><FIELD FieldName=\"Y\" FieldType=\"7\" /></DO_STRUCT></DO_VERSION_BANK>"
                + "<DO_VERSION_BANK DO_NAME=\"RetiredData\"><DO_STRUCT VER_ID=\"3\"><FIELD FieldName=\"Old\" FieldType=\"9\" /></DO_STRUCT>"
                + "</DO_VERSION_BANK></VERSION_BANK>");
            string commands = "CW_LOAD_DONAMES_XML_NET CW_SAVE_DONAMES_XML_NET CW_ADD_TERRITORY_CONTOUR BIM_AI_BRIDGE";
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs/CadHost/Host/bin/Debug/net48/ncad.exe")}\" --product Electrica --project proj "
                + $"--input \"0,0;20000,0;20000,10000;0,10000;\" --dump {commands}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = work,
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(work, "config");
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(work, "data");
            using var ncad = Process.Start(info);
            ncad.ErrorDataReceived += (_, _) => { };
            ncad.BeginErrorReadLine();
            var output = ncad.StandardOutput.ReadToEndAsync();
            try
            {
                Assert.True(ncad.WaitForExit(120_000), "ncad did not end");
                ncad.WaitForExit();
                string lines = output.Result.Replace("\r", string.Empty);
                Assert.Equal("start: ok", lines.Split('\n').FirstOrDefault(line => line.StartsWith("start: ")));

                Assert.Contains("command CW_LOAD_DONAMES_XML_NET: ran\ncommand CW_SAVE_DONAMES_XML_NET: ran\n", lines);
                var banks = XDocument.Load(versions).Root.Elements("DO_VERSION_BANK").ToList();
                var transform = banks.Single(bank => (string)bank.Attribute("DO_NAME") == "AcadObjectTransform").Elements("DO_STRUCT").ToList();
                Assert.Equal(new[] { "1", "2" }, transform.Select(version => (string)version.Attribute("VER_ID")));
                Assert.Equal(new[] { "X", "Y" }, transform[0].Elements("FIELD").Select(field => (string)field.Attribute("FieldName")));
                Assert.Equal(new[] { "X", "Y", "Z", "AlphaAngle", "BetaAngle", "GammaAngle" },
                    transform[1].Elements("FIELD").Select(field => (string)field.Attribute("FieldName")));
                Assert.Equal("3", (string)banks.Single(bank => (string)bank.Attribute("DO_NAME") == "RetiredData").Element("DO_STRUCT").Attribute("VER_ID"));
                Assert.True(banks.Count > 100, $"only {banks.Count} data structures saved");

                // the contour is drawn and then its property page (WPF) stops the command
                Assert.Contains("object 1: WoContour (deposit 128) contour 0,0,0 20000,0,0 20000,10000,0 0,10000,0, "
                    + "rect *Прямоугольная область: 0,0,0 20000,0,0 20000,10000,0 0,10000,0\n", lines);

                Assert.Contains("console: \nМост для ИИ включён", lines);
                Assert.Contains("command BIM_AI_BRIDGE: ran\n", lines);
                Assert.Contains("\"external\": true", File.ReadAllText(Path.Combine(work, "data", "Prisarix", "Electrica", "AiBridge", "access.json")));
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
