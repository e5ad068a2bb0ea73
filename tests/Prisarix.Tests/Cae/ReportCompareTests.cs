using System;
using System.IO;
using Prisarix.AutoTest;
using Prisarix.CAE.AutoTest;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The sample projects' auto-test compares each rebuilt report with its reference copy (XmlComparer, over the
    /// XmlDiffPatch stand-in, as Test.CompareReports asks it): by content, so rows in another order, attributes in another
    /// order and another indentation are equal, a changed value or an added row is a difference, and a report that
    /// cannot be read is an exception.
    /// </summary>
    public sealed class ReportCompareTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), $"compare-{Guid.NewGuid():N}");

        public ReportCompareTests() => Directory.CreateDirectory(_dir);

        [Fact]
        public void A_report_differs_by_its_content_not_by_its_layout()
        {
            string sample = Write("sample.xml", "<Report><Row Name=\"A\" Power=\"1.5\"/><Row Name=\"B\" Power=\"2\">text</Row></Report>");
            string relaid = Write("relaid.xml", "<Report>\n  <Row Power=\"2\" Name=\"B\">text</Row>\n  <Row Power=\"1.5\" Name=\"A\" />\n</Report>");
            string changed = Write("changed.xml", "<Report><Row Name=\"A\" Power=\"1.5\"/><Row Name=\"B\" Power=\"2.5\">text</Row></Report>");
            string extraRow = Write("extra.xml", "<Report><Row Name=\"A\" Power=\"1.5\"/><Row Name=\"B\" Power=\"2\">text</Row><Row/></Report>");
            var comparer = new XmlComparer();

            Assert.Equal(XmlComparer.XmlComparerMethod.XmlDiff, comparer.ComparerMethod);
            Assert.Equal(ProjectTestResults.Equal, comparer.CompareXml(sample, relaid));
            Assert.Equal(ProjectTestResults.Different, comparer.CompareXml(sample, changed));
            Assert.Equal(ProjectTestResults.Different, comparer.CompareXml(sample, extraRow));
            Assert.Equal(ProjectTestResults.Exception, comparer.CompareXml(sample, Path.Combine(_dir, "missing.xml")));
        }

        private string Write(string name, string xml)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, xml);
            return path;
        }

        public void Dispose() => Directory.Delete(_dir, true);
    }
}
