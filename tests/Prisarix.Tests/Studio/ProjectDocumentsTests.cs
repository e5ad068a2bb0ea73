using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The documents of a project of the started Studio: a document taken out of the project's tree is announced by
    /// the project events' DocumentRemoving while the project still holds it.
    /// </summary>
    [Collection(nameof(StudioSolutionTests))]
    public sealed class ProjectDocumentsTests
    {
        private readonly StudioStart _start;

        public ProjectDocumentsTests(StudioStart start) => _start = start;

        [Fact]
        public void A_document_being_removed_is_still_among_the_project_documents_when_its_removing_is_announced()
        {
            var project = new Project<object>((PrjType)_start.Studio.PrjTypes["СКС"]);
            var document = new Document(new DocType(null, typeof(object)));
            project.Children.Add(document);
            Assert.Contains(document, project.Documents);

            // the Studio's project events, the platform's component (the mocked container hands out a mock of them)
            IProjectEvents mocked = _start.Container.Object.Resolve<IProjectEvents>();
            var events = new ProjectEvents();
            _start.Container.Setup(c => c.Resolve<IProjectEvents>()).Returns(events);
            var held = new List<bool>();
            events.DocumentRemoving += doc => held.Add(project.Documents.Contains(doc));
            try
            {
                project.Children.Remove(document);
            }
            finally
            {
                _start.Container.Setup(c => c.Resolve<IProjectEvents>()).Returns(mocked);
            }

            Assert.Equal(new[] { true }, held);
            Assert.DoesNotContain(document, project.Documents);
        }
    }
}
