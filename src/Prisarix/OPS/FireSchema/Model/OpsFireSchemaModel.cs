/*
 * Root of the fire schema: one top controller, whose sockets lead to connections and slave
 * controllers, plus the flat list of fire zones.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using System.Collections.Generic;

    public sealed class OpsFireSchemaModel
    {
        public string Name { get; set; }

        public OpsSchemaController Controller { get; set; } = new OpsSchemaController();

        public List<OpsSchemaFireZone> FireZones { get; } = new List<OpsSchemaFireZone>();
    }
}
