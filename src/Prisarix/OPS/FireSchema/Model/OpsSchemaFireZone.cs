/*
 * A fire zone node with its name, room text and the devices placed in it.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using System.Collections.Generic;

    public sealed class OpsSchemaFireZone : OpsSchemaElement
    {
        public string Name { get; set; }

        public string RoomNames { get; set; }

        public List<OpsSchemaDevice> Devices = new List<OpsSchemaDevice>();
    }
}
