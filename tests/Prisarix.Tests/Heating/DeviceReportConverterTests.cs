/*
 * The project's Documents is a real DocumentList, and the Children mock writes Add and Remove
 * through to it, so the converter's edits can be read back from Documents. Each root report the
 * converter creates comes fresh from the mocked DocTypes factory.
 */
using System.Linq;
using Moq;
using Prisarix.CAE;
using Prisarix.Heating.AddIn;
using Prisarix.Heating.Reports;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The device report converter of an old project (HtDeviceReportConverter): every root device node list report of the
    /// project is replaced by a device report saved under its path.
    /// </summary>
    public sealed class DeviceReportConverterTests
    {
        [Fact]
        public void Two_adjacent_node_list_reports_are_both_replaced()
        {
            var documents = new DocumentList();
            var children = new Mock<IItemCollection<IItem>>();
            children.Setup(c => c.Remove(It.IsAny<IItem>())).Callback<IItem>(d => documents.Remove((IDocument)d)).Returns(true);
            children.Setup(c => c.Add(It.IsAny<IItem>())).Callback<IItem>(d => documents.Add((IDocument)d));
            var project = new Mock<IProject>();
            project.SetupGet(p => p.Documents).Returns(documents);
            project.SetupGet(p => p.Children).Returns(children.Object);
            // Two node-list reports stand next to each other, and both must be replaced.
            documents.Add(Document(typeof(HtDeviceNodeListReport), "Список 1.xml").Object);
            documents.Add(Document(typeof(HtDeviceNodeListReport), "Список 2.xml").Object);
            // DefaultValue.Mock lets the chain Studio.DocTypes[...] resolve without setting up
            // each step.
            var application = new Mock<ICaeApplication> { DefaultValue = DefaultValue.Mock };
            // The lambda form of Returns gives every Create call a new document with a null path.
            application.Setup(a => a.Studio.DocTypes[typeof(HtDeviceRootReport)].Create())
                .Returns(() => Document(typeof(HtDeviceRootReport), null).Object);

            new HtDeviceReportConverter(application.Object).Convert(project.Object);

            // Only the two created root reports remain, and both node-list reports are gone.
            Assert.Equal(new[] { typeof(HtDeviceRootReport), typeof(HtDeviceRootReport) },
                documents.Select(d => (System.Type)d.DocType.Object));
        }

        private static Mock<IDocument> Document(System.Type type, string path)
        {
            var document = new Mock<IDocument>();
            document.SetupGet(d => d.DocType.Object).Returns(type);
            // The converter only looks at root documents, so every helper document is marked as
            // root.
            document.SetupGet(d => d.IsRootDocument).Returns(true);
            document.SetupGet(d => d.Path).Returns(path);
            return document;
        }
    }
}
