using System;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The CAE area commands that draw contours, trace a room from a point, switch the 3D view and pick a sub-network, run
    /// by name through the CAD host stand-in (ncad --product --project --input --dump; `bash build/test.sh` builds it) on a drawing
    /// they make. A building contour gets its 3D view (a section along the outline, as the add-in's view parts build it);
    /// a zone contour the rectangle the add-in fits into it; a room created by a point inside the zone takes the outline
    /// the host traces around the point (the innermost contour), with its rectangle, its 3D walls and the products'
    /// extensions; the 3D view switch leaves the paper in the 3D view with the realistic visual style; the sub-network
    /// picked by points stays the drawing's selection. Each contour command then shows its property grid, a WPF window
    /// that Mono does not build: the objects stay.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostContourCommandsTests
    {
        [Fact]
        public void Contour_commands_leave_their_outlines_rectangles_and_3D_views_in_the_drawing()
        {
            var (lines, errors) = RunNcad("Electrica", "CW_ADD_BUILDING_CONTOUR CW_ADD_ZONE_CONTOUR CW_CREATE_ROOM_BY_POINT CW_SET_3D WS_SET_SUBNET",
                "0,0;10000,0;10000,6000;0,6000;;1000,1000;5000,1000;5000,4000;1000,4000;;2000,2000;2000,2000;9000,5000;");

            Assert.Contains("console: Укажите точку внутри помещения 2000,2000\ncommand CW_CREATE_ROOM_BY_POINT: failed", lines);
            Assert.Matches("command CW_CREATE_ROOM_BY_POINT: failed .*System.Windows.FrameworkElement", lines);
            Assert.Contains("command CW_SET_3D: ran\n", lines);
            Assert.Contains("console: Select the objects the sub-network starts at: 9000,5000\n"
                + "console: Select the objects the sub-network starts at: \ncommand WS_SET_SUBNET: ran\n", lines);
            const string rect = "rect *Прямоугольная область: 1000,1000,0 5000,1000,0 5000,4000,0 1000,4000,0";
            Assert.Contains("object 1: WoContour (deposit 130) contour 0,0,0 10000,0,0 10000,6000,0 0,6000,0, 3D section polyline section\n"
                + $"object 2: WoContour (deposit 129) contour 1000,1000,0 5000,1000,0 5000,4000,0 1000,4000,0, {rect}\n"
                + "data 3: OpsBimZoneContourExtension of 2\n"
                + $"object 4: WoContour (deposit 110) contour 1000,1000,0 5000,1000,0 5000,4000,0 1000,4000,0 1000,1000,0, {rect}, 3D line", lines);
            Assert.Contains("data 9: CaeRoomExtension of 4\nobjects: 9\nselection: 4 1\nview: VIEW_3D, visual style VS_REALISTIC\n", lines);
            Assert.DoesNotContain("input: ", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        /// <summary>
        /// A curve trace command picks a contour's outline (a point inside it), has the host explode it into lines and draws
        /// one connector along them all, closed, of the connector type that the session's product set at its start: SCS's
        /// CW_CURVE_TRACE an SCS trace (2001), heating's CW_ADDTUBECURVE a heating pipe (TbTrace, 6006). Every new
        /// trace gets a cable canal (Prisarix.ObjectLib.Core's canal router, which the one library starts in each product's session). The
        /// exploded lines are erased, the contour stays.
        /// </summary>
        [Theory]
        [InlineData("SCS", "CW_CURVE_TRACE", "console: Select curve: 2000,2000\nconsole: Select curve: \n", 2001)]
        [InlineData("Heating", "CW_ADDTUBECURVE", "console: Select curve: 2000,2000\n", 6006)]
        public void A_curve_trace_follows_a_picked_contour_outline_as_the_product_s_connector(string product, string command, string picks, int deposit)
        {
            var (lines, errors) = RunNcad(product, "CW_ADD_ZONE_CONTOUR " + command, "1000,1000;5000,1000;5000,4000;1000,4000;;2000,2000;");

            Assert.Contains($"{picks}command {command}: ran\n", lines);
            Assert.Contains($"object 3: WoConnector (deposit {deposit}) contour 1000,1000,0 5000,1000,0 5000,4000,0 1000,4000,0 1000,1000,0\n"
                + "data 4: ScsCanal of 3\nobjects: 4\n", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        /// <summary>
        /// The picks on a building contour: the shadow command's pick of entities takes the contour, a wise object, of which
        /// it makes no shadow object (only of plain CAD shapes, which the drawing does not hold); the symbol commands pick a
        /// block reference, of which the drawing holds none: the contour is refused, and Enter or no answer left ends the
        /// command before the symbol's properties or its plug point.
        /// </summary>
        [Fact]
        public void Entity_and_block_picks_take_typed_points_and_end_without_a_block()
        {
            var (lines, errors) = RunNcad("Electrica", "CW_ADD_BUILDING_CONTOUR CW_CREATE_SHADOW_OBJECT CW_UGOPROP CW_UGOSETPP",
                "0,0;10000,0;10000,6000;0,6000;;2000,2000;;2000,2000;");

            Assert.Contains("console: \nSelect entities for create shadow complex 2000,2000\nconsole: \nSelect entities for create shadow complex \n"
                + "command CW_CREATE_SHADOW_OBJECT: ran\nconsole: \nУкажите блок УГО 2000,2000\nconsole: Object is not a block reference.\n"
                + "console: \nУкажите блок УГО \ncommand CW_UGOPROP: ran\nconsole: Select block:\ncommand CW_UGOSETPP: ran\n", lines);
            Assert.Contains("\nobjects: 1\n", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        private static (string Lines, string Errors) RunNcad(string product, string commands, string input)
        {
            var (lines, errors, _) = Ncad.Run($"--product {product} --project proj --input \"{input}\" --dump {commands}");
            return (lines, errors);
        }
    }
}
