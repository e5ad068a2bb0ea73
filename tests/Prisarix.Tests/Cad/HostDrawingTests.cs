using System;
using System.Linq;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The drawing's objects as the add-in's own code makes, reads and erases them through the CAD host stand-in (ncad
    /// --project --dump; `bash build/test.sh` builds it), whose drawing keeps them in memory and lists them after the
    /// commands. A room-area contour (SCS lighting area) and a text element are created through the add-in's wise-object
    /// wrappers: each becomes an object of the drawing with the type and deposit (its element type's id) that the add-in
    /// gave its controller (read back from it for the listing); as no one draws the contour or places the text, the
    /// add-in erases each again, which the drawing keeps marked erased. The platform's
    /// context-menu commands run on the drawing too: with nothing picked they act on no object; the incline note asks
    /// for its object, the trace vertex command for its objects, and no one picks. With answers typed at the host's command
    /// line (ncad --input), the contour takes the corners typed (Enter closes it) and the text the insertion point, and both
    /// stay in the drawing with that geometry; Enter before a third corner, or text that is no point, is refused. A point
    /// typed for a pick of objects picks the drawing's object there (an element at its insertion point, an area that
    /// contains it; none there is told and asked again), and the CAD's SELECT leaves its picks for the next command. The right-click's menu (ncad --menu:
    /// the add-in's menu builder over every [CommandBuilder]) is built with nothing picked, and none of these commands'
    /// builders offers its command for it. An object whose type has extensions (a floor contour, a room contour) gets each
    /// extension as a data object of the drawing (the add-in's data-object wrapper over IAcadDoWrapDrive), which holds it
    /// with the data type the add-in created it with and its data record's parent, the contour, as the add-in saved it.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostDrawingTests
    {
        [Fact]
        public void Objects_the_add_in_creates_are_held_by_the_drawing_and_erased_when_no_one_draws_them()
        {
            var (lines, errors, exitCode) = RunNcad("SCS_ADD_LIGHTING_AREA_CONTOUR CW_ADD_TEXT_ELEMENT");

            Assert.Contains("console: First point of the contour:\ncommand SCS_ADD_LIGHTING_AREA_CONTOUR: ran\n"
                + "console: Insertion point:\ncommand CW_ADD_TEXT_ELEMENT: ran\n"
                + "object 1: WoContour (deposit 2097, erased)\nobject 2: WoElement (deposit 2026, erased)\nobjects: 0\n", lines);
            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        [Fact]
        public void Objects_the_add_in_creates_keep_the_geometry_typed_at_the_command_line()
        {
            // a lighting area of 4 x 3 m, its corners typed one by one and closed with Enter, then the text's insertion point
            var (lines, errors, _) = RunNcad("SCS_ADD_LIGHTING_AREA_CONTOUR CW_ADD_TEXT_ELEMENT", "--input \"0,0;4000,0;4000,3000;0,3000;;1500,1200,300\"");

            Assert.Contains("console: First point of the contour: 0,0\nconsole: Next point or <Enter> to close: 4000,0\n"
                + "console: Next point or <Enter> to close: 4000,3000\nconsole: Next point or <Enter> to close: 0,3000\n"
                + "console: Next point or <Enter> to close: \ncommand SCS_ADD_LIGHTING_AREA_CONTOUR: ", lines);
            Assert.Contains("console: Insertion point: 1500,1200,300\ncommand CW_ADD_TEXT_ELEMENT: ", lines);
            // Each command then shows the new object's property grid, a WPF window that Mono does not build: the objects stay.
            Assert.Matches("command SCS_ADD_LIGHTING_AREA_CONTOUR: failed .*System.Windows.FrameworkElement", lines);
            Assert.Matches("command CW_ADD_TEXT_ELEMENT: failed .*System.Windows.FrameworkElement", lines);
            Assert.Contains("object 1: WoContour (deposit 2097) contour 0,0,0 4000,0,0 4000,3000,0 0,3000,0\n"
                + "object 2: WoElement (deposit 2026) at 1500,1200,300\nobjects: 2\n", lines);
            Assert.DoesNotContain("input: ", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        [Fact]
        public void Typed_answers_that_close_no_contour_or_are_no_point_are_refused_as_the_CAD_refuses_them()
        {
            // Enter after two corners closes no area; a text that is no point is asked again; what no prompt takes is left
            var (lines, _, _) = RunNcad("SCS_ADD_LIGHTING_AREA_CONTOUR CW_ADD_TEXT_ELEMENT", "--input \"0,0;4000,0;;here;1500,1200;90\"");

            Assert.Contains("console: Next point or <Enter> to close: \ncommand SCS_ADD_LIGHTING_AREA_CONTOUR: ran\n", lines);
            Assert.Contains("console: Insertion point: here\nconsole: Invalid point.\nconsole: Insertion point: 1500,1200\n", lines);
            Assert.Contains("input: 1 answers not taken\nobject 1: WoContour (deposit 2097, erased)\n"
                + "object 2: WoElement (deposit 2026) at 1500,1200,0\nobjects: 1\n", lines);
        }

        [Fact]
        public void A_point_typed_at_an_object_pick_picks_the_drawing_object_there()
        {
            // a lighting area and a text element made in this run, then picked by points typed for the platform's commands:
            // the incline note's object (a miss is told and asked again; the text's insertion point, within the pick box),
            // then the CAD's SELECT (a point inside the area, the text's point, Enter), which ROTATE_Z takes as its objects
            var (lines, errors, _) = RunNcad("SCS_ADD_LIGHTING_AREA_CONTOUR CW_ADD_TEXT_ELEMENT CW_ADD_INCLINENOTE SELECT ROTATE_Z",
                "--input \"0,0;4000,0;4000,3000;0,3000;;1500,1200,300;9000,9000;1500.5,1199.5;2000,500;1500,1200;;90\"");

            Assert.Contains("console: \nУкажите объект 9000,9000\nconsole: No object found.\n"
                + "console: \nУкажите объект 1500.5,1199.5\ncommand CW_ADD_INCLINENOTE: ran\n", lines);
            Assert.Contains("console: Select objects: 2000,500\nconsole: Select objects: 1500,1200\nconsole: Select objects: \n"
                + "command SELECT: ran\nconsole: Rotation angle: 90\ncommand ROTATE_Z: ran\n", lines);
            // The add-in opens no object of the drawing while the Studio has no project open (AcadNet.OpenObject): the
            // picked objects stay as they were.
            Assert.Contains("object 1: WoContour (deposit 2097) contour 0,0,0 4000,0,0 4000,3000,0 0,3000,0\n"
                + "object 2: WoElement (deposit 2026) at 1500,1200,300\nobjects: 2\n", lines);
            Assert.DoesNotContain("input: ", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        [Fact]
        public void A_contour_s_extensions_are_data_objects_of_the_drawing_that_belong_to_it()
        {
            // a floor contour (its one extension, Electrica's) and a room contour (an extension of each product's), both drawn
            var (lines, errors, _) = RunNcad("CW_ADD_FLOOR_CONTOUR CW_ADD_RECT_ROOM_CONTOUR",
                "--input \"0,0;4000,0;4000,3000;0,3000;;5000,0;9000,0;9000,3000;5000,3000;\"");

            // Each contour then shows its property grid, a WPF window that Mono does not build: its objects stay (the room
            // contour with the rectangle the add-in fits into it and its 3D walls).
            Assert.Matches("command CW_ADD_FLOOR_CONTOUR: failed .*System.Windows.FrameworkElement", lines);
            Assert.Contains("object 1: WoContour (deposit 2047) contour 0,0,0 4000,0,0 4000,3000,0 0,3000,0\n"
                + "data 2: ElFloorContourExtension of 1\n"
                + "object 3: WoContour (deposit 110) contour 5000,0,0 9000,0,0 9000,3000,0 5000,3000,0, "
                + "rect *Прямоугольная область: 5000,0,0 9000,0,0 9000,3000,0 5000,3000,0, 3D" + string.Concat(Enumerable.Repeat(" line", 12)) + "\n"
                + "data 4: OpsRoomExtension of 3\ndata 5: ScsRoomExtension of 3\ndata 6: ElRoomExtension of 3\n"
                + "data 7: HeatingRoomExtension of 3\ndata 8: CaeRoomExtension of 3\nobjects: 8\n", lines);
            Assert.DoesNotContain("IWoWrapFactory", errors);
            Assert.DoesNotContain("IAcadDoWrapDrive", errors);
        }

        [Fact]
        public void The_platform_context_menu_commands_run_on_the_drawing_with_nothing_picked()
        {
            string commands = "CW_ADD_INCLINENOTE ADD_TRACE_VERTEX REMOVE_TRACE_VERTEX REVERT_TRACE_LINE_TYPE CHANGE_TRACE_ORIENTATION "
                + "BREAK_TRACE_VERTEX ROTATE_TO_LEFT ROTATE_TO_RIGHT RESET_ROTATION ROTATE_Z ROTATE_180 MOVE_ACAD_NODE_TO_WALL CHANGE_UGO "
                + "CHANGE_ALL_UGO UNLOCK_COMPLEX LOCK_COMPLEX COMPLEX_ROTATE_Z GO_TO_MANUFACTURER_SITE";
            var (lines, errors, exitCode) = RunNcad(commands, "--menu");

            Assert.Contains("console: \nУкажите объект\ncommand CW_ADD_INCLINENOTE: ran\n", lines);
            Assert.Contains("console: \nУкажите набор объектов\ncommand ADD_TRACE_VERTEX: ran\n", lines);
            foreach (var command in commands.Split(' '))
            {
                Assert.Contains($"command {command}: ran\n", lines);
                // the right-click's menu: each command's builder refuses to serve no picked object
                Assert.DoesNotContain($"menu item {command}:", lines);
            }

            Assert.Matches("\nmenu: [0-9]+ items\n", lines);
            Assert.Contains("objects: 0\n", lines);
            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }

        private static (string Lines, string Errors, int ExitCode) RunNcad(string commands, string options = "")
            => Ncad.Run($"--product Electrica --project proj {options} --dump {commands}");
    }
}
