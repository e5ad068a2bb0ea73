using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.GcKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The bill of materials of a tray's fixing unit (DbScsGutterUtilitySetBoM, which the tray specification asks for each
    /// fixing unit): a stand of posts takes its boltings by the posts' height (the stand is one post high, so one bolting a
    /// support of each unit). A fixing unit asks the platform's container for its services, so the test sets
    /// the container (as the admissibility test does) and runs in that test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class GutterStandBomTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void A_post_stand_takes_boltings_by_the_posts_height()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                var unit = new DbScsGutterUtilitySet();
                unit.OnCreateInDb();
                unit.StandType = DbGcKnotStandType.POST;
                unit.Stand.Bolting = new DbScsGutterBolting { DbId = 5, Heigth = 2000 };

                var bolting = DbScsGutterUtilitySetBoM.GetChildDbObjects(net.Object, unit, 3).OfType<ScsGutterBolting>().Single();
                Assert.Equal(5, bolting.DbId);
                Assert.Equal(3, bolting.SpecCount);
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }
    }
}
