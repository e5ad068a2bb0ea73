using System;
using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Calc.LightCalc;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.SCS;
using Prisarix.Utils.Point3d;
using Xunit;
using static Prisarix.Acad.AcadContour;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// Placing the luminaires of a room's work area (LightInstaller): the calculated positions, local to the work area, are
    /// turned with the area's first side and laid from its corner, and placing the same calculation again puts them at the
    /// same points.
    /// </summary>
    public sealed class LightInstallTests
    {
        [Fact]
        public void Placing_a_turned_work_area_twice_puts_its_luminaire_at_the_same_point()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object;
            var room = new RoomContour(net);
            var lighting = new ElRoomExtension(net);
            room.AddChild(lighting);
            room.AddChild(new CaeRoomExtension(net));
            var roomData = new ElLumRoomData(lighting);
            // a 2 × 3 m work area whose first side runs along Y, counter-clockwise from (2000, 0)
            var area = new AcadCountourRect();
            area.Vertecies.AddRange(new[] { new Point3d(0, 0, 0), new Point3d(2000, 0, 0), new Point3d(2000, 3000, 0), new Point3d(0, 3000, 0) });
            var rect = new CwRoomRectData { A = 3000, B = 2000, CalculatedLightCount = 1, ActualLightCount = 1 };
            rect.LightPositions.Add(new Point3d(500, 1000, 0));
            roomData.RectList.Add(rect);

            var ugo = default(WoUgoData);
            var symbols = new Mock<IUgoBaseComponent>();
            symbols.Setup(s => s.ShowUgoBase(out ugo, It.IsAny<int>(), It.IsAny<Type>(), It.IsAny<int>(), It.IsAny<bool>())).Returns(true);
            var placed = new List<Point3d>();
            var factory = new Mock<IWoObjectFactory>();
            factory.Setup(f => f.CreateObject(It.IsAny<IAcadNet>(), It.IsAny<WoUgoData>(), It.IsAny<Type>(), It.IsAny<Point3d>(), It.IsAny<double>(), It.IsAny<Point3d>()))
                .Callback<IAcadNet, WoUgoData, Type, Point3d, double, Point3d>((_, _, _, position, _, _) => placed.Add(position));
            var installer = new LightInstaller(factory.Object, symbols.Object, Mock.Of<IUgoTypes>());

            for (var i = 0; i < 2; i++)
                Assert.True(installer.InstallLightingsForRect(room, new DbElLighting(), roomData, rect, area, new LightCoordCalcParams(1, 1, 0, 0), LightingCountType.Actual));

            Assert.Equal(2, placed.Count);
            Assert.Equal((1000.0, 500.0), (Math.Round(placed[0].X), Math.Round(placed[0].Y)));
            Assert.Equal((1000.0, 500.0), (Math.Round(placed[1].X), Math.Round(placed[1].Y)));
        }

        [Fact]
        public void Placing_one_work_area_keeps_the_luminaires_of_the_others_in_the_rooms_mounted_count()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object;
            var room = new RoomContour(net);
            var lighting = new ElRoomExtension(net);
            room.AddChild(lighting);
            room.AddChild(new CaeRoomExtension(net));
            var roomData = new ElLumRoomData(lighting);
            // one luminaire already stands at (0, 0), in another work area than this one
            Mock.Get(net.ModelAreaData).Setup(a => a.GetObjectsInsideArea<ElLighting>(room, true))
                .Returns(new List<ElLighting> { new ElLighting(net, Mock.Of<IContainer>()) });
            var area = new AcadCountourRect();
            area.Vertecies.AddRange(new[] { new Point3d(4000, 0, 0), new Point3d(6000, 0, 0), new Point3d(6000, 3000, 0), new Point3d(4000, 3000, 0) });
            var rect = new CwRoomRectData { A = 2000, B = 3000, CalculatedLightCount = 1, ActualLightCount = 1 };
            rect.LightPositions.Add(new Point3d(500, 1000, 0));
            roomData.RectList.Add(rect);
            var ugo = default(WoUgoData);
            var symbols = new Mock<IUgoBaseComponent>();
            symbols.Setup(s => s.ShowUgoBase(out ugo, It.IsAny<int>(), It.IsAny<Type>(), It.IsAny<int>(), It.IsAny<bool>())).Returns(true);
            var installer = new LightInstaller(Mock.Of<IWoObjectFactory>(), symbols.Object, Mock.Of<IUgoTypes>());

            Assert.True(installer.InstallLightingsForRect(room, new DbElLighting(), roomData, rect, area, new LightCoordCalcParams(1, 1, 0, 0), LightingCountType.Actual));

            Assert.Equal(2, roomData.LumRoomData.MountedLightingsCount);
        }
    }
}
