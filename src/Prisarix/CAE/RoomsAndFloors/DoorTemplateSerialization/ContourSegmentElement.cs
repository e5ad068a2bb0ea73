/*
 * Serializable mirror of Acad.ContourSegmentElement for door templates. The copying constructor
 * and ConvertTo move the two endpoints, the two vectors and every approximated point across,
 * coordinate by coordinate, through one of the two ConvertPoint overloads. A round trip therefore
 * gives back equal X, Y and Z values, with the points in the same order.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Data.SerializationConverters.Serialization;

namespace Prisarix.CAE.RoomsAndFloors.DoorTemplateSerialization
{
    public sealed class ContourSegmentElement
    {
        /// <summary>
        /// The parameterless constructor is the one XmlSerializer uses when reading; it then fills
        /// the properties.
        /// </summary>
        public ContourSegmentElement()
        {
        }

        public ContourSegmentElement(Acad.ContourSegmentElement srcData)
        {
            Guard.ThrowIf.Argument.IsNull(srcData, nameof(srcData));
            StartPoint = ConvertPoint(srcData.StartPoint);
            EndPoint = ConvertPoint(srcData.EndPoint);
            StartVector = ConvertPoint(srcData.StartVector);
            EndVector = ConvertPoint(srcData.EndVector);

            foreach (var aproximatedPoint in srcData.AproximatedPoints)
                AproximatedPoints.Add(ConvertPoint(aproximatedPoint));
        }
        
        public Acad.ContourSegmentElement ConvertTo()
        {
            var result = new Acad.ContourSegmentElement
            {
                StartPoint = ConvertPoint(StartPoint),
                EndPoint = ConvertPoint(EndPoint),
                StartVector = ConvertPoint(StartVector),
                EndVector = ConvertPoint(EndVector),
            };

            foreach (var aproximatedPoint in AproximatedPoints)
                result.AproximatedPoints.Add(ConvertPoint(aproximatedPoint));

            return result;
        }

        /// <summary>
        /// The list is get-only but created up front, so it is never null, and XmlSerializer adds
        /// the items it reads into this existing list.
        /// </summary>
        public List<Point3d> AproximatedPoints { get; } = new List<Point3d>();

        public Point3d StartPoint { get; set; }

        public Point3d EndPoint { get; set; }

        public Point3d StartVector { get; set; }

        public Point3d EndVector { get; set; }

        private static Point3d ConvertPoint(Utils.Point3d.Point3d srcPnt)
        {
            return new Point3d(srcPnt.X, srcPnt.Y, srcPnt.Z);
        }

        private static Utils.Point3d.Point3d ConvertPoint(Point3d srcPnt)
        {
            return new Utils.Point3d.Point3d(srcPnt.X, srcPnt.Y, srcPnt.Z);
        }
    }
}
