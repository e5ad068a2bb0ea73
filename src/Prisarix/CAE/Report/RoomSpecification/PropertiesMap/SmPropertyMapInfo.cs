/*
 * Pairs a mask of schema field ids with the attribute name it is written under in the exported
 * XML; neither may be null.
 */
using JetBrains.Annotations;

namespace Prisarix.CAE.Report.RoomSpecification.PropertiesMap
{
    public sealed class SmPropertyMapInfo
    {
        public string PropertyId { get; }
        public string PropertySmName { get; }

        public SmPropertyMapInfo(string propertyId, string propertySmName)
        {
            Guard.ThrowIf.Argument.IsNull(propertySmName, nameof(propertySmName));
            Guard.ThrowIf.Argument.IsNull(propertyId, nameof(propertyId));
            PropertyId = propertyId;
            PropertySmName = propertySmName;
        }
    }
}
