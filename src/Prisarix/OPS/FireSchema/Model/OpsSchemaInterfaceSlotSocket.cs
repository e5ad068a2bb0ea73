/*
 * An interface socket on a controller. Slave controllers attach here, which forms the controller
 * tree.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using System.Collections.Generic;

    public sealed class OpsSchemaInterfaceSlotSocket : OpsSchemaElement
    {
        public string Name { get; set; }

        public bool IsInput { get; set; }

        public List<OpsSchemaController> SlaveSchemaControllers { get; } = new List<OpsSchemaController>();
    }
}
