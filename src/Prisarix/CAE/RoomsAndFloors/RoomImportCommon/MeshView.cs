/*
 * Holds one imported mesh: its graphic id, its material and its triangle list.
 * FloorObjectsImporter flattens the triangles into a shell coloured by the material.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    public sealed class MeshView
    {
        public int GraphicId { get; }
        public Material Material { get; }
        public IReadOnlyList<MeshTriangle> Mesh { get; }

        public MeshView(int graphicId, Material material, IReadOnlyList<MeshTriangle> mesh)
        {
                // Only the triangle list is checked for null; the material is stored as given.
                Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));
                Material = material;
                Mesh = mesh;
                GraphicId = graphicId;
        }
    }
}
