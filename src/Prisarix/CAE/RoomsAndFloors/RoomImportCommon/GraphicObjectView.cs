/*
 * Holds one imported graphic object as an immutable value: its id, names, meshes, graphic name id,
 * installation point and rotation. FloorObjectsImporter reads these through IGraphicObjectView,
 * and the constructor only stores what it is given, keeping the mesh list by reference.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    internal sealed class GraphicObjectView: IGraphicObjectView
    {
        public string UniqId { get; }
        public string Name { get; }
        public string StoreyName { get; }
        public IReadOnlyList<MeshView> Meshes { get; }
        public string GraphicNameId { get; }
        /// <summary>
        /// This is an offset from the floor marker's area position; the importer adds the two
        /// together to place the object.
        /// </summary>
        public Point3d InstallationPoint { get; }
        public RotationData RotationData { get; }

        public GraphicObjectView(
            string uniqId,
            string name,
            string storeyName,
            string graphicNameId, 
            IReadOnlyList<MeshView> meshes,
            Point3d installationPoint,
            RotationData rotationData
        )
        {
            // Every reference argument is checked for null. installationPoint and rotationData are
            // stored as given.
            Guard.ThrowIf.Argument.IsNull(graphicNameId, nameof(graphicNameId));
            Guard.ThrowIf.Argument.IsNull(uniqId, nameof(uniqId));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(storeyName, nameof(storeyName));
            Guard.ThrowIf.Argument.IsNull(meshes, nameof(meshes));

            UniqId = uniqId;
            Name = name;
            StoreyName = storeyName;
            GraphicNameId = graphicNameId;
            InstallationPoint = installationPoint;
            Meshes = meshes;
            RotationData = rotationData;
        }
    }
}
