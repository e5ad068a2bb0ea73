/*
 * Holds plain data for one imported space: its id, names, contour vertices and height, plus
 * settable storey and building fields.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    [Component]
    public sealed class SpaceView : ISpaceView
    {
        private readonly List<Point3d> _contour;
        
        public SpaceView(string unicId, string name, string fullName, IReadOnlyList<Point3d> vertices, double height)
        {
            UniqId = unicId;
            Name = name;
            FullName = fullName;
            Height = height;
            // The vertices are copied into a new list, so later changes to the caller's list do
            // not reach Contour.
            _contour = new List<Point3d>(vertices);
            // The location fields start as zero and empty strings. BuildingNumber is not set here
            // and stays null until it is assigned.
            ElevationStorey = 0;
            StoreyName = string.Empty;
            BuildingName = string.Empty;
        }

        public string UniqId { get; }
        public string Name { get; }
        public string FullName { get; }
        public IReadOnlyList<Point3d> Contour => _contour;
        public double Height { get; }

        public double ElevationStorey { get; set; }

        public string StoreyName { get; set; }
        public string BuildingName { get; set; }
        
        public string BuildingNumber { get; set; }
    }
}
