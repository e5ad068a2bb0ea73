using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The 3D views of a vertical trace's structure: each object of the content tree gives its own view parts, moved by
    /// the trace's offset, and an empty place in a content list is skipped.
    /// </summary>
    public sealed class VerticalTraceStructureViewsTests
    {
        [Fact]
        public void A_null_entry_of_a_content_list_is_skipped()
        {
            var part = new Mock<IViewPart>();
            var child = new Mock<IAcadObject>();
            child.SetupGet(c => c.ContentList).Returns(new ObservableCollectionAcadObject(null));
            child.As<I3DObjectView>().Setup(c => c.Get3DView()).Returns(new List<IViewPart> { part.Object });
            var content = new ObservableCollectionAcadObject(null) { child.Object, Mock.Of<IAcadObject>(o => o.ContentList == new ObservableCollectionAcadObject(null)) };
            content[1] = null;
            var structure = Mock.Of<IAcadObject>(o => o.ContentList == content);

            var views = (IEnumerable<IViewPart>)typeof(AcadVerticalCanalTrace)
                .GetMethod("GetStructureObject3DViews", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new Point3d(0, 0, -3000), structure });

            Assert.Equal(new[] { part.Object }, views.ToArray());
            part.Verify(p => p.Move(0, 0, -3000));
        }
    }
}
