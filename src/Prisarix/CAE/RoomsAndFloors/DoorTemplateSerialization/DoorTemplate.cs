/*
 * Serializable form of RoomsAndFloors.DoorTemplate that holds its contour segments. The copying
 * constructor and ConvertTo wrap or unwrap each segment through ContourSegmentElement and keep
 * their order. The parameterless constructor is the one XmlSerializer uses.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.DoorTemplateSerialization
{
    public sealed class DoorTemplate
    {
        public DoorTemplate()
        {
        }

        public DoorTemplate(RoomsAndFloors.DoorTemplate srcDoorTemplate)
        {
            foreach (var contourSegment in srcDoorTemplate.ContourSegments)
                ContourSegments.Add(new ContourSegmentElement(contourSegment));
        }

        public RoomsAndFloors.DoorTemplate ConvertTo()
        {
            var resulrDoorTemplate = new RoomsAndFloors.DoorTemplate();
            foreach (var contourSegment in ContourSegments)
                resulrDoorTemplate.ContourSegments.Add(contourSegment.ConvertTo());

            return resulrDoorTemplate;
        }

        /// <summary>
        /// The list is created up front, so it is never null and deserialized segments are appended
        /// to it.
        /// </summary>
        public List<ContourSegmentElement> ContourSegments { get; } = new List<ContourSegmentElement>();
    }
}
