using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.WorkPlaces;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The settings of work place placement (ScsWorkPlaceSettings): choosing a work place type takes its height and layer
    /// from the catalogue, but an option set used before, or a work place picked on the plan, brings its own height and
    /// layer along with its type. The settings ask the platform's container for their services, so the test sets the
    /// container (as the admissibility test does) and runs in that test's collection.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class ScsWorkPlaceSettingsTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void A_used_option_set_or_a_picked_work_place_keeps_its_own_height_over_its_types()
        {
            var saved = ContainerField.GetValue(null);
            var container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };
            var symbols = new WoUgoData[0];
            container.Setup(c => c.Resolve<IWoUgoManager>()).Returns(Mock.Of<IWoUgoManager>(m => m.GetUgoList(out symbols) == ErrCode.Ok));
            ContainerField.SetValue(null, container.Object);
            ScsWorkPlaceSettings.ResetSettings();
            var emptyType = ScsWorkPlaceDbKit.EmptyObjRef;
            new ScsWorkPlaceDbKit().SetEmptyObject(new ScsWorkPlaceDbKit());
            try
            {
                var type = new ScsWorkPlaceDbKit { DbId = 7, MountHeight = 300, LayerName = "РМ" };
                var settings = ScsWorkPlaceSettings.Instance;
                settings.SetFromLastUsedData(new LastUsedWorkPlaceOptionsItem { Height = 900, LayerName = "Мой", SelectedWorkPlace = type });
                Assert.Equal((900d, "Мой"), (settings.Height, settings.LayerName));
                Assert.Same(type, settings.SelectedWorkPlace);

                var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
                net.Setup(n => n.DatabaseObjects.GetDataObject(typeof(ScsWorkPlaceDbKit), 7))
                    .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == type));
                var picked = new ScsWorkPlace(net.Object) { DbId = 7, SerializationInProgress = true, MountingHeightMm = 500 };
                Assert.True(settings.SetFromWorkPlace(picked));
                Assert.Equal(500d, settings.Height);
                Assert.Same(type, settings.SelectedWorkPlace);
            }
            finally
            {
                new ScsWorkPlaceDbKit().SetEmptyObject(emptyType);
                ScsWorkPlaceSettings.ResetSettings();
                ContainerField.SetValue(null, saved);
            }
        }
    }
}
