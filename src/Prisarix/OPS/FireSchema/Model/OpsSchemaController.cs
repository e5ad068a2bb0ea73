/*
 * A controller node: its texts plus two child lists. Slots hold device connections, and interface
 * slots lead to slave controllers.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using System.Collections.Generic;

    public sealed class OpsSchemaController : OpsSchemaElement
    {
        public string Label { get; set; }

        public string DbName { get; set; }

        public string Index { get; set; }

        public List<OpsSchemaSlotSocket> Slots = new List<OpsSchemaSlotSocket>();

        public List<OpsSchemaInterfaceSlotSocket> InterfaceSlots = new List<OpsSchemaInterfaceSlotSocket>();
    }
}
