using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Moq;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter.ImportStrategies;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.Platform;
using Prisarix.SelfLoader;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Graphic
{
    /// <summary>
    /// The graphic database's jobs that reach their tools through the platform's container, built here as the database
    /// editors build it (ApplicationLoader: the type scan of the library's components, without the CAD host's,
    /// whose native parts the test process lacks): simplifying a graphic from
    /// the graphic record's context menu (DbGraphicMenuProvider, which resolves IGraphicViewSimplifyTool), and the
    /// Excel import of a catalogue's graphic column from the model files of a folder (GraphicImportStrategy, which
    /// resolves IDbGraphicImporter).
    /// </summary>
    [Collection(nameof(Scs.AdmissibilityCheckTests))]
    public sealed class GraphicDatabaseJobsTests : IDisposable
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-graphics-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void Simplifying_a_graphic_of_many_vertices_cuts_its_triangles_to_a_twentieth_and_keeps_its_shape_and_colour()
        {
            // a cube of side 1 with 25 x 25 squares on each side: 3752 vertices, 7500 triangles
            var colour = new EntityColor(0, 128, 255);
            var graphic = new DbGraphic { DbName = "cube" };
            graphic.GraphicView = new GraphicView(new IShellEntity[] { new ShellEntity(Cube(25), colour) });
            Assert.Equal(3752, graphic.NumberOfVertices);

            InProgramContainer(() =>
            {
                // the data type's context menu is resolved so (Prisarix.Data.DataType.ContextMenu); its one listed item compresses,
                // so the simplification is started as an item's action would start it
                var menu = CwPlatform.ResolveNotNull<IContainer>().Resolve(typeof(DbGraphicMenuProvider));
                typeof(DbGraphicMenuProvider).GetMethod("OnDecimateGraphic", BindingFlags.Instance | BindingFlags.NonPublic)!
                    .Invoke(menu, new object[] { new List<IDataObject> { Mock.Of<IDataObject>(o => o.Object == graphic) } });
            });

            var shell = Assert.Single(graphic.GraphicView!.Entities);
            int triangles = shell.Mesh.Faces.Count / 4;
            Assert.InRange(triangles, 12, 7500 / 20);
            Assert.True(graphic.NumberOfVertices < 3752 / 10, graphic.NumberOfVertices.ToString());
            Assert.Equal(colour, shell.Color);
            // the corners stay, and every vertex left lies on the cube's surface
            Assert.Equal(new Point3d(0, 0, 0), graphic.GraphicView.BoundBox.Min);
            Assert.Equal(new Point3d(1, 1, 1), graphic.GraphicView.BoundBox.Max);
            Assert.All(shell.Mesh.Verticies, v => Assert.Contains(new[] { v.X, v.Y, v.Z }, c => Math.Abs(c) < 1e-9 || Math.Abs(c - 1) < 1e-9));
            // and the record keeps the simplified graphic
            Assert.Equal(triangles, Assert.Single(new DbGraphic { Graphic = graphic.Graphic }.GraphicView!.Entities).Mesh.Faces.Count / 4);
        }

        [Fact]
        public void Importing_a_folder_s_model_files_makes_a_graphic_record_for_each_model_read_once()
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllBytes(Path.Combine(_folder, "box.3ds"), Box3ds());
            File.WriteAllText(Path.Combine(_folder, "cabinet.ifc"), Ifc);
            File.WriteAllText(Path.Combine(_folder, "notes.txt"), "not a model");

            // the graphics table that the import adds records to, reached from the imported table's source
            var records = new List<Mock<IDataObject>>();
            var graphics = new Mock<IDataTypedSource>();
            graphics.Setup(s => s.AddNewDataObject()).Returns(() =>
            {
                var record = new Mock<IDataObject>();
                record.SetupGet(r => r.Object).Returns(new DbGraphic());
                record.SetupGet(r => r.Id).Returns(records.Count + 1);
                records.Add(record);
                return record.Object;
            });
            graphics.Setup(s => s.GetDataObject(It.IsAny<int>())).Returns<int>(id => records[id - 1].Object);
            var boxes = new Mock<IDataTypedSource>();
            boxes.As<IDataSourceProvider>().Setup(p => p.DataSource.DataTypedSources[typeof(DbGraphic)]).Returns(graphics.Object);
            var profile = Mock.Of<IImportProfileBase>(p => p.ExcelFilePath == Path.Combine(_folder, "boxes.xlsx"));

            var values = new List<object>();
            InProgramContainer(() =>
            {
                // the box catalogue's graphic column, with the strategy the import gives a DbGraphic column
                // (ImportProfileBase: the type's default strategy, then its initialisation: the folder is the workbook's)
                var column = new ColumnDataFieldImportProfile("Graphic", nameof(DbElBox.DbGraphicRef), string.Empty, typeof(DbGraphic), 0, profile)
                {
                    Column = new ExcelColumn("Graphic", 0)
                };
                column.ImportStrategy = StrategiesResolverCreator.GetStrategiesResolver(typeof(DbGraphic))!.GetDefaultColumnStrategyByType(column, null);
                column.ImportStrategy.InitializeStrategy(column, profile);
                Assert.IsType<GraphicImportStrategy>(column.ImportStrategy);

                foreach (var name in new[] { "box.3ds", "cabinet.ifc", "box.3ds", "notes.txt", "missing.3ds" })
                {
                    Assert.True(column.GetValue(null, new Row { Cells = { new Cell(name) } }, boxes.Object, null, out object value));
                    values.Add(value);
                }
            });

            // a record for each model file, the same record for a file named twice, none for other files
            Assert.Equal(2, records.Count);
            Assert.Equal(new object[] { records[0].Object, records[1].Object, records[0].Object, null, null }, values);
            var box = (DbGraphic)records[0].Object.Object;
            Assert.Equal("box.3ds", box.DbName);
            records[0].Verify(r => r.SaveObject(box));
            // the box's mesh (1 x 2 x 3, stood up by a quarter turn about X) in its material's diffuse colour
            var shell = Assert.Single(box.GraphicView!.Entities);
            Assert.Equal(new EntityColor(1f, 0f, 0f), shell.Color);
            Assert.Equal(8, shell.Mesh.Verticies.Count);
            Assert.Equal(12, shell.Mesh.Faces.Count / 4);
            Assert.Equal(new Point3d(0, -3, 0), Round(box.GraphicView.BoundBox.Min));
            Assert.Equal(new Point3d(1, 0, 2), Round(box.GraphicView.BoundBox.Max));
            // the IFC file is read through the Xbim stand-in, which has no tessellator: a record without shells
            var cabinet = (DbGraphic)records[1].Object.Object;
            Assert.Equal("cabinet.ifc", cabinet.DbName);
            Assert.Empty(cabinet.GraphicView!.Entities);
        }

        [Fact]
        public void Merging_a_graphic_s_sub_meshes_of_one_colour_saves_the_merged_graphic_in_its_record()
        {
            // two shells of one colour, which the graphic table's merge converter joins into one
            var colour = new EntityColor(0, 128, 255);
            var graphic = new DbGraphic { DbName = "cubes" };
            graphic.GraphicView = new GraphicView(new IShellEntity[] { new ShellEntity(Cube(1), colour), new ShellEntity(Cube(2), colour) });
            var record = new Mock<IDataObject>();
            record.SetupGet(r => r.Object).Returns(graphic);
            var records = new Mock<IDataObjectCollection>();
            records.As<IEnumerable<IDataObject>>().Setup(c => c.GetEnumerator()).Returns(() => new List<IDataObject> { record.Object }.GetEnumerator());
            var table = Mock.Of<IDataTypedSource>(s => s.DataObjects == records.Object && s.DataSource == Mock.Of<IDataSource>());

            new DbMeshMergerConverter().Convert(table);

            Assert.Single(graphic.GraphicView!.Entities);
            record.Verify(r => r.SaveObject(graphic));
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private static void InProgramContainer(Action job)
        {
            var saved = ContainerField.GetValue(null);
            try
            {
                ApplicationLoader.StartApplication();
                job();
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }

        private static Point3d Round(Point3d p) => new Point3d(Math.Round(p.X, 6) + 0, Math.Round(p.Y, 6) + 0, Math.Round(p.Z, 6) + 0);

        /// <summary>The unit cube, each side split into n x n squares.</summary>
        private static IMesh Cube(int n)
        {
            var points = new List<Point3d>();
            for (var axis = 0; axis < 3; axis++)
            {
                foreach (double level in new[] { 0.0, 1.0 })
                {
                    for (var i = 0; i < n; i++)
                    {
                        for (var j = 0; j < n; j++)
                        {
                            foreach (var (u, v) in new[] { (i, j), (i + 1, j), (i + 1, j + 1), (i, j + 1) })
                            {
                                var c = new double[3];
                                c[axis] = level;
                                c[(axis + 1) % 3] = (double)u / n;
                                c[(axis + 2) % 3] = (double)v / n;
                                points.Add(new Point3d(c[0], c[1], c[2]));
                            }
                        }
                    }
                }
            }

            return MeshFactory.CreateFrom4PointsFaces(points);
        }

        /// <summary>
        /// A 3D Studio file of one object: a box of 1 x 2 x 3 (8 vertices, 12 triangles), all its faces of the material
        /// "Red", whose diffuse colour is 255, 0, 0.
        /// </summary>
        private static byte[] Box3ds()
        {
            var vertices = new List<byte>();
            vertices.AddRange(BitConverter.GetBytes((ushort)8));
            for (var k = 0; k < 8; k++)
            {
                foreach (float c in new[] { k & 1, (k >> 1 & 1) * 2, (k >> 2 & 1) * 3 })
                    vertices.AddRange(BitConverter.GetBytes(c));
            }

            int[][] faces =
            {
                new[] { 0, 2, 1 }, new[] { 1, 2, 3 }, new[] { 4, 5, 6 }, new[] { 5, 7, 6 }, new[] { 0, 1, 4 }, new[] { 1, 5, 4 },
                new[] { 2, 6, 3 }, new[] { 3, 6, 7 }, new[] { 0, 4, 2 }, new[] { 2, 4, 6 }, new[] { 1, 3, 5 }, new[] { 3, 7, 5 }
            };
            var faceList = new List<byte>(BitConverter.GetBytes((ushort)faces.Length));
            foreach (var face in faces)
            {
                foreach (int index in face.Concat(new[] { 7 }))
                    faceList.AddRange(BitConverter.GetBytes((ushort)index));
            }

            var group = new List<byte>(Name("Red"));
            group.AddRange(BitConverter.GetBytes((ushort)faces.Length));
            for (var f = 0; f < faces.Length; f++)
                group.AddRange(BitConverter.GetBytes((ushort)f));

            return Chunk(0x4D4D,
                Chunk(0x0002, BitConverter.GetBytes(3)),
                Chunk(0x3D3D,
                    Chunk(0xAFFF,
                        Chunk(0xA000, Name("Red")),
                        Chunk(0xA020, Chunk(0x0011, new byte[] { 255, 0, 0 }))),
                    Chunk(0x4000, Name("Box"),
                        Chunk(0x4100,
                            Chunk(0x4110, vertices.ToArray()),
                            Chunk(0x4120, faceList.ToArray(), Chunk(0x4130, group.ToArray()))))));
        }

        private static byte[] Name(string name) => Encoding.ASCII.GetBytes(name + "\0");

        private static byte[] Chunk(ushort id, params byte[][] content)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(id);
                writer.Write(6 + content.Sum(c => c.Length));
                foreach (var part in content)
                    writer.Write(part);
            }

            return stream.ToArray();
        }

        private const string Ifc = @"ISO-10303-21;
HEADER;
FILE_DESCRIPTION(('ViewDefinition [ReferenceView]'),'2;1');
FILE_NAME('cabinet.ifc','2024-01-01T00:00:00',(''),(''),'','','');
FILE_SCHEMA(('IFC4'));
ENDSEC;
DATA;
#1=IFCPROJECT('0YvctVUKr0kugbFTf53O9L',$,'Plant',$,$,$,$,$,$);
#2=IFCBUILDINGELEMENTPROXY('1YvctVUKr0kugbFTf53O9L',$,'Cabinet',$,$,$,$,$,$);
ENDSEC;
END-ISO-10303-21;
";
    }
}
