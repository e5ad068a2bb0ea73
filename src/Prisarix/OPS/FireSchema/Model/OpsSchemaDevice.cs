/*
 * One device in a fire zone at a single address. FireZoneIndex holds that zone's SchemaId.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    public sealed class OpsSchemaDevice : OpsSchemaElement
    {
        public string Name { get; set; }

        public string DbName { get; set; }

        public FireSchemaDeviceFunction DeviceType { get; set; }

        public int Address { get; set; }

        public int FireZoneIndex { get; set; }
    }
}
