using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.ObjectService;
using Prisarix.Electrica.Calc.LightCalc;
using Prisarix.Electrica.Calc.LightCalcPM;
using Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The light calculation's entries of the CAD context menu as the add-in's menu builder (MenuBuilder) asks the
    /// ESN command builders for the objects picked: each builder asks the calculation service the light services left in
    /// ElRoomExtension when they were made; the point method (which calculates several at once) is offered for one or more
    /// lighting zones under its own command and label, and for nothing once a picked contour is not a zone; the
    /// utilisation-factor method, which calculates one room alone, is offered for none of them.
    /// </summary>
    [Collection(nameof(LightCalcMenuTests))]
    public sealed class LightCalcMenuTests
    {
        [Fact]
        public void The_point_method_is_offered_for_lighting_zones_and_the_utilisation_factor_method_for_none_of_them()
        {
            var (ki, pm, zonePm) = (ElRoomExtension.KiCalcLightService, ElRoomExtension.PmCalcLightService, LightingAreaContour.PmCalcLightService);
            try
            {
                var pointMethod = Make<ElPointMethodLightService>();
                var utilisation = Make<ElLightingCalcService>();
                var open = Mock.Of<ICadOpenService>();
                var builders = new List<ICommandBuilder>
                {
                    new CalcLightKiCommandBuilder(new CalcLightKiCadCommand(open, utilisation), utilisation),
                    new CalcLightPointMethodCommandBuilder(new CalcLightPointMethodCadCommand(open, pointMethod), pointMethod),
                };
                var drawing = new Dictionary<GlobalId, IAcadObject>();
                var opener = new Mock<IAcadObjectOpenService>();
                opener.Setup(o => o.OpenObject<IAcadObject>(It.IsAny<GlobalId>()))
                    .Returns<GlobalId>(id => drawing.TryGetValue(id, out var o) ? o : null);
                var sorter = new Mock<IBuilderSorter>();
                sorter.Setup(s => s.Sort(It.IsAny<ICollection<ICommandBuilder>>())).Returns<ICollection<ICommandBuilder>>(b => b.ToList());
                var menu = new MenuBuilder(sorter.Object, opener.Object, builders);
                GlobalId Draw(IAcadObject o)
                {
                    var id = new GlobalId(new HandleId((uint)drawing.Count + 1, 0), 1);
                    drawing.Add(id, o);
                    return id;
                }

                var zone1 = Draw(new Mock<IAcadContour>().As<ILpmAreaCore>().Object);
                var zone2 = Draw(new Mock<IAcadContour>().As<ILpmAreaCore>().Object);
                var contour = Draw(Mock.Of<IAcadContour>());

                var item = Assert.Single(menu.GetSupportedContextMenuCommands(new[] { zone1 }));
                Assert.Equal("CALC_LIGHT_POINT", item.Command.Name);
                Assert.Equal(pointMethod.CommandText, item.Label);
                Assert.Equal("CALC_LIGHT_POINT", Assert.Single(menu.GetSupportedContextMenuCommands(new[] { zone1, zone2 })).Command.Name);
                Assert.Empty(menu.GetSupportedContextMenuCommands(new[] { zone1, contour }));
                Assert.Empty(menu.GetSupportedContextMenuCommands(new[] { contour }));
                Assert.Empty(menu.GetSupportedContextMenuCommands(Array.Empty<GlobalId>()));
            }
            finally
            {
                (ElRoomExtension.KiCalcLightService, ElRoomExtension.PmCalcLightService, LightingAreaContour.PmCalcLightService) = (ki, pm, zonePm);
            }
        }

        // A light service made with a mock of each of its services, as the platform makes it.
        private static T Make<T>()
        {
            var constructor = typeof(T).GetConstructors().Single();
            return (T)constructor.Invoke(constructor.GetParameters()
                .Select(p => ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object).ToArray());
        }
    }
}
