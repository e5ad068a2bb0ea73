using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The cable canal auto-linker's catalogue items of its angle fittings (CcAutoLinker.GetFittingDbObjects, which the
    /// specification asks for each fitting): a fitting whose kind the linker set from the angle at a vertical run (inside,
    /// outside or flat) takes the mount system's inside angle, outside angle or bend, once for each object counted. A mount
    /// system asks the platform's container for its services, so the test sets the container (as the admissibility test
    /// does) and runs in that test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CableFittingCatalogueTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void An_angle_fitting_takes_its_mount_systems_angle_item_for_each_object()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var linker = new CcAutoLinker(Mock.Of<IAcadNetService>(), Mock.Of<IApplicationInformation>());
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                // The mount system's catalogue items, which the drawing's database gives for their ids.
                var database = new Mock<IModelDatabase>();
                net.SetupGet(n => n.DatabaseObjects).Returns(database.Object);
                DbScsCableFitting Item(int id)
                {
                    var item = new DbScsCableFitting { DbId = id };
                    database.Setup(d => d.GetDataObject(It.IsAny<System.Type>(), id)).Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == item));
                    return item;
                }

                var ms = new DbCcMountSystem
                {
                    DbId = 1,
                    CanalFittings = new CableCanalFittings { DbInsideAngle = Item(11), DbOutsideAngle = Item(12), DbBend = Item(13) },
                };
                int[] Items(ScsAngleType angle, int count) => linker
                    .GetFittingDbObjects(new ScsCableFitting(net.Object) { FittingType = angle.GetFittingType() }, ms, count)
                    .Cast<ScsCableFitting>().Select(item => item.DbId).ToArray();

                Assert.Equal(new[] { 11, 11 }, Items(ScsAngleType.INSIDE, 2));
                Assert.Equal(new[] { 12 }, Items(ScsAngleType.OUTSIDE, 1));
                Assert.Equal(new[] { 13 }, Items(ScsAngleType.PLAIN, 1));
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }
    }
}
