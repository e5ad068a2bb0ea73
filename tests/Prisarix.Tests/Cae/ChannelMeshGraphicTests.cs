using System.Linq;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The closed mesh a linear product (channel, cable canal) is exported with (MeshGraphicHelper, as
    /// DbLinearEvosProductPublisherBase makes it): its walls face outward, as its end caps do.
    /// </summary>
    public class ChannelMeshGraphicTests
    {
        [Fact]
        public void Every_triangle_of_a_rectangular_channel_faces_away_from_its_centre()
        {
            var form = new LinearFormParameters { MaxX = 100, MaxY = 50 };

            var mesh = MeshGraphicHelper.CreateLinearMeshGraphic(form, 1000, new EntityColor(0, 128, 255));

            var points = mesh.Vertices.Select(p => new Point3d(p.X.ValueInMeter(), p.Y.ValueInMeter(), p.Z.ValueInMeter())).ToList();
            var centre = new Point3d(0, 0, 0.5);
            for (var f = 0; f < mesh.Faces.Count; f += 3)
            {
                Point3d a = points[mesh.Faces[f]], b = points[mesh.Faces[f + 1]], c = points[mesh.Faces[f + 2]];
                var normal = (b - a).CrossProduct(c - a);
                Assert.True(normal.DotProduct((a + b + c) / 3 - centre) > 0, $"triangle {f / 3}");
            }
        }
    }
}
