using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib;
using Prisarix.Utils;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The project checks run silently, as the auto test of a sample project runs them (ProjectChecksRunner's silent
    /// mode, the runner the program registers, with its result serializer): every check of the project's check groups
    /// runs on a newly loaded net, and each check without sub-checks is one row of the result file with its text,
    /// whether it passed and its error messages one a line; a check that throws is a failed row carrying the message.
    /// </summary>
    public sealed class SilentChecksRunTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), $"checks-{Guid.NewGuid():N}.xml");

        [Fact]
        public void Each_leaf_check_is_a_row_of_the_result_file_with_its_verdict_and_messages()
        {
            var net = new Mock<IAcadNet>();
            var netFactory = Mock.Of<IAcadNetFactory>(f => f.NewNet() == net.Object);
            var runner = new ProjectChecksRunner(Mock.Of<ICheckMgr>(), Mock.Of<IAcadWoLinker>(), Mock.Of<ICursor>(),
                new ChecksResultSerializer(), new IProjectCheckGroup[] { new Group() }, new IProjectCheckOnNetLoadHandler[0], netFactory);

            runner.RunCheckerInSilentMode(_file);

            net.Verify(n => n.Load(), Times.Once);
            var rows = XDocument.Load(_file).Root.Elements("UnitTestResultRecord")
                .Select(row => (Text: (string)row.Element("Text"), Success: (string)row.Element("Success"), Message: (string)row.Element("TestMessage")))
                .ToList();
            Assert.Equal(new[]
            {
                ("Failing", "False", "first fault\nsecond fault"),
                ("Passing", "True", null),
                ("Throwing", "False", "no net"),
            }, rows);
        }

        public void Dispose() => File.Delete(_file);

        // A category of two checks, then a check on its own.
        private sealed class Group : IProjectCheckGroup
        {
            public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net) => new CaeBaseCheck[]
            {
                new Category(net, new Leaf(net, "Failing", "first fault", "second fault"), new Leaf(net, "Passing")),
                new Leaf(net, "Throwing") { Throws = true },
            };
        }

        private sealed class Category : CaeBaseCheck
        {
            public Category(IAcadNet net, params CaeBaseCheck[] checks) : base(net)
            {
                Text = "Category";
                foreach (var check in checks)
                    AddChildCheck(check);
            }
        }

        private sealed class Leaf : CaeBaseCheck
        {
            private readonly string[] _faults;

            public Leaf(IAcadNet net, string text, params string[] faults) : base(net)
            {
                Text = text;
                _faults = faults;
            }

            public bool Throws { get; set; }

            protected override void Check()
            {
                if (Throws)
                    throw new InvalidOperationException("no net");
                foreach (var fault in _faults)
                    AddError(new IAcadObject[0], fault);
            }
        }
    }
}
