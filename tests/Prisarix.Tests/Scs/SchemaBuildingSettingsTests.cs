using System.Collections.Generic;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.SCS.Reports.SchemaReport;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The building settings of the structured schema (SchemaBuildingSettings): a riser keeps its number when the
    /// settings are filled again, and the schema finds the riser of each of its objects, also of one added to it since.
    /// The settings ask the platform's container for their services, so the test sets the container (as the
    /// admissibility test does) and runs in that test's collection.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class SchemaBuildingSettingsTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void A_riser_filled_again_keeps_its_number_and_finds_an_object_added_to_it()
        {
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                var first = PostObject("A", 1);
                var added = PostObject("A", 2);
                var other = PostObject("B", 3);
                var settings = new SchemaBuildingSettings();
                settings.SetData(1, new List<IAcadObject> { first, other }, null);
                var number = settings.GetPostNumber(first).PostNumber;

                settings.SetData(1, new List<IAcadObject> { first, added, other }, null);

                Assert.Equal(number, settings.GetPostNumber(added).PostNumber);
                Assert.Equal(number, settings.GetPostNumber(first).PostNumber);
                Assert.Equal(2, settings.PostList.Count);
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }

        private static IWcPostObject PostObject(string postName, uint handle)
        {
            var postObject = new Mock<IWcPostObject>();
            postObject.Setup(o => o.PostName).Returns(postName);
            postObject.Setup(o => o.AcId).Returns(new GlobalId(new HandleId(handle, 0), 1));
            return postObject.Object;
        }
    }
}
