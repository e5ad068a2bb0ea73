using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Checks.StandPipeChecks;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The stand checks' integrity check: the floors of a stand must follow one another without a gap. A stand pipe asks
    /// the platform's container for its services when it is made, so the test sets the container and runs in the SCS
    /// admissibility test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class StandIntegrityCheckTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void Same_named_stands_of_two_buildings_are_checked_apart()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                // "Ст1" of building 1 stands on its floor 1, "Ст1" of building 2 on its floor 3; floor 2 has no stand
                var nodes = new List<INode> { new TbFloorContour(net.Object) { BuildingIndex = 1, RoomFloor = 2 } };
                foreach (var (building, floor) in new[] { (1, 1), (2, 3) })
                {
                    var contour = new TbFloorContour(net.Object) { BuildingIndex = building, RoomFloor = floor };
                    var stand = new TbStandPipe(net.Object) { TrunkName = "Ст1" };
                    stand.SetFloorContour(contour);
                    nodes.Add(contour);
                    nodes.Add(stand);
                }
                net.SetupGet(n => n.Nodes).Returns(nodes);

                var group = new StandChecks(net.Object);
                group.DoCheck();
                var check = group.GetChildren<CaeBaseCheck>().Single(c => c.GetType().Name == "StandIntegrityCheck");

                Assert.Equal((0, 2), (check.CountErrorObject, check.CountSuccObject));
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }
    }
}
