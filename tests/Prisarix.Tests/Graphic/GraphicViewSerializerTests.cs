using System.IO;
using System.Linq;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Graphic
{
    /// <summary>
    /// The graphic views that the graphic database keeps as bytes: written in the compressed format and read back, the
    /// older uncompressed format still read, and bytes of no known format refused.
    /// </summary>
    public sealed class GraphicViewSerializerTests
    {
        [Fact]
        public void A_view_written_compressed_is_read_back_with_its_meshes_and_colours()
        {
            var view = new GraphicView(new IShellEntity[]
            {
                new ShellEntity(new Mesh(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1.5, 0) }, new[] { 3, 0, 1, 2 }),
                    new EntityColor(255, 0, 0)),
            });

            var read = GraphicViewSerializer.Deserialize(GraphicViewSerializer.Serialize(view));

            Assert.Equal(CompressionMethod.Draco, read.CompressionMethod);
            var entity = Assert.Single(read.Entities);
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1.5, 0) }, entity.Mesh.Verticies);
            // the same triangle, with the same winding (the codec may start it at another corner)
            Assert.Equal(3, entity.Mesh.Faces[0]);
            Assert.Contains(string.Join(",", entity.Mesh.Faces.Skip(1)), new[] { "0,1,2", "1,2,0", "2,0,1" });
            Assert.Equal(view.Entities[0].Color, entity.Color);
        }

        [Fact]
        public void A_view_of_the_older_format_is_read_and_unknown_or_short_bytes_are_refused()
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(1);            // one entity
                writer.Write(true);         // by layer
                writer.Write(0x11223344);   // colour
                writer.Write(3);            // three points
                foreach (var value in new double[] { 0, 0, 0, 2, 0, 0, 0, 2, 0 })
                {
                    writer.Write(value);
                }
                writer.Write(4);            // a triangle: 3, then its points
                foreach (var value in new[] { 3, 0, 1, 2 })
                {
                    writer.Write(value);
                }
            }

            var read = GraphicViewSerializer.Deserialize(stream.ToArray());

            Assert.Equal(CompressionMethod.Zip, read.CompressionMethod);
            var entity = Assert.Single(read.Entities);
            Assert.True(entity.Color.IsByLayer);
            Assert.Equal(new Point3d(0, 2, 0), entity.Mesh.Verticies.Last());
            Assert.Throws<InvalidDataException>(() => GraphicViewSerializer.Deserialize(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, 1, 0, 0, 0 }));
            Assert.Throws<InvalidDataException>(() => GraphicViewSerializer.Deserialize(new byte[] { 5, 0, 0, 0, 1 }));
        }
    }
}
