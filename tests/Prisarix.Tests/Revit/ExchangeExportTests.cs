/*
 * Builds a project with two levels, a bounded room on each and one unbounded room, all inside one
 * committed transaction. It exports the project through the model provider and file service read
 * from ExportToFileCommand's static fields by reflection. Then it loads the file with
 * ModelFromFileLoader, whose formatter updates the model through the 0-to-1 converter. Lengths are
 * given in feet, Revit's internal unit, and compared in millimetres.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autodesk.Revit.DB;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport;
using ISerializableModelVersionConverter = Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces.ISerializableModelVersionConverter;
using Prisarix.DropshipAddin.Commands;
using Prisarix.RBim.ProjectSettings.ExtractModelSetting;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimSerializer.Serializable;
using Prisarix.RPlatform.Realization.General;
using Xunit;

namespace Prisarix.Tests.Revit
{
    /// <summary>
    /// The dropship add-in's export to an exchange file, over a project document of the Revit API stand-in, with the
    /// model provider and the file service its export command composes; the file is read back by the CAD side's room
    /// import loader.
    /// </summary>
    public sealed class ExchangeExportTests
    {
        [Fact]
        public void The_levels_and_bounded_rooms_of_a_project_are_written_to_the_exchange_file_and_read_back()
        {
            var document = new Autodesk.Revit.ApplicationServices.Application().NewProjectDocument(UnitSystem.Metric);
            // The elements are created inside a started transaction, which is committed before the
            // export reads the document.
            using (var transaction = new Transaction(document, "rooms"))
            {
                transaction.Start();
                // the template's level at zero, and one above it
                AddRoom(document, new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().Single(), "Office", 20, 10);
                // An elevation of 10 ft is 3048 mm, which is the second level expected on reading
                // back.
                var upper = Level.Create(document, 10);
                AddRoom(document, upper, "Hall", 10, 10);
                // This room has no boundary lines around its point, and the upper level is
                // expected to read back with only Hall.
                document.Create.NewRoom(upper, new UV(50, 50)).Name = "Unbounded";
                transaction.Commit();
            }
            // The file name is unique for each run and is deleted in the finally block.
            string file = Path.Combine(Path.GetTempPath(), "prisarix-export-" + Guid.NewGuid().ToString("N") + ".rbim");

            try
            {
                // The settings extract rooms only. The progress callback does nothing and the
                // token is never cancelled.
                var model = CommandPart<IModelProvider>("ModelProvider").GetModel(new RevitDocument(document),
                    new ExtractModelSettings(new[] { SpatialElementType.Room }, false) { SpatialElementType = SpatialElementType.Room },
                    () => { }, CancellationToken.None);
                CommandPart<IExportToFileService>("ExportToFileService").ExportModel(model, file, new ProgressWindowViewModel(), CancellationToken.None);

                var loader = new ModelFromFileLoader(new SerializableModelFormatter(new SerializableModelVersionUpdater(
                    new ISerializableModelVersionConverter[] { new SerializableModelVersionConverterFrom0To1() })));
                // Result blocks until the asynchronous load has finished.
                var read = loader.LoadAsync(file, CancellationToken.None).Result;
                Assert.Equal(DeserializeResultStatus.Ok, read.Status);
                // The levels are sorted by elevation so the asserts do not depend on the order
                // they are stored in the file.
                var levels = read.Model.Building.Levels.OrderBy(level => level.ElevationInMm).ToList();
                // The values are rounded to 3 decimals to absorb rounding from the
                // feet-to-millimetre conversion.
                Assert.Equal(new[] { 0.0, 3048.0 }, levels.Select(level => Math.Round(level.ElevationInMm, 3)));
                var office = Assert.Single(levels[0].SpatialElements);
                Assert.Equal("Office", office.Name);
                // The office's X extent is 20 ft, or 6096 mm.
                Assert.Equal(6096.0, Math.Round(office.Contour.Max(point => point.X) - office.Contour.Min(point => point.X), 3));
                Assert.Equal("Hall", Assert.Single(levels[1].SpatialElements).Name);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // The export command's own model provider and file service (static parts of the command).
        private static T CommandPart<T>(string name) =>
            (T)typeof(ExportToFileCommand).GetField(name, BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null);

        // A room bounded by separation lines drawn as a rectangle (feet) from the origin of its level.
        private static void AddRoom(Document document, Level level, string name, double width, double depth)
        {
            // The sketch plane lies at the level's elevation, with its normal along Z.
            var plane = SketchPlane.Create(document, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, level.Elevation)));
            var corners = new[] { new XYZ(0, 0, level.Elevation), new XYZ(width, 0, level.Elevation), new XYZ(width, depth, level.Elevation), new XYZ(0, depth, level.Elevation) };
            var curves = new CurveArray();
            for (int i = 0; i < corners.Length; i++)
            {
                // The modulo joins the last corner back to the first, which closes the rectangle.
                curves.Append(Line.CreateBound(corners[i], corners[(i + 1) % corners.Length]));
            }
            document.Create.NewRoomBoundaryLines(plane, curves, null);
            // The room is placed at the centre of the rectangle, so its point lies inside the
            // drawn boundary.
            document.Create.NewRoom(level, new UV(width / 2, depth / 2)).Name = name;
        }
    }
}
